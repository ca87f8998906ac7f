using System;
using System.IO;
using System.Reflection;
using ServicesMonitor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Gives each test its own computer tables (WINSERVICES_DIR), data folder and task folder.
public sealed class TestFolders : IDisposable
{
	public readonly string Root;
	public readonly string Tables;
	public readonly string Data;

	public TestFolders()
	{
		Root = Path.Combine(Path.GetTempPath(), "nsm-test-" + Guid.NewGuid().ToString("N"));
		Tables = Directory.CreateDirectory(Path.Combine(Root, "tables")).FullName;
		Data = Directory.CreateDirectory(Path.Combine(Root, "data")).FullName;
		Environment.SetEnvironmentVariable("WINSERVICES_DIR", Tables);
		Environment.SetEnvironmentVariable("NSM_TASKS_DIR", Path.Combine(Root, "tasks"));
		typeof(AppStartup).GetField("strProgramDataPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Data);
		AppStartup.IsFullVersion = false;
		AppStartup.TaskInfo = new CTaskInfo(true);
		AppStartup.LicenseInfo = new NetWrixLib.LicenseHelper(StringResources.Lookup(1478157080), StringResources.Lookup(1478156422), new string[0], true, false);
		CTaskInfo.strError = string.Empty;
		AppStartup.LoadAllConfig();
		AppStartup.UserNames = AppStartup.LoadUserNames();
		AppStartup.UserGroups = AppStartup.LoadUserGroups();
	}

	// One line a service: Name|DisplayName|StartMode|State
	public void Table(string computer, params string[] services)
	{
		File.WriteAllLines(Path.Combine(Tables, computer + ".txt"), services);
	}

	// A profile that checks the given computers and mails admin@corp.example through the given port.
	public static CTaskInfo Profile(int smtpPort, params string[] computers)
	{
		CTaskInfo task = new CTaskInfo(false);
		task.ServerList = new System.Collections.Generic.List<string>(computers);
		task.strSmtpServer = "127.0.0.1";
		task.nSmtpPort = smtpPort;
		task.strSmtpUser = "nsm@corp.example";
		task.lstAdminAddrs = new System.Collections.ArrayList { "admin@corp.example" };
		return task;
	}

	public static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	public void Dispose()
	{
		try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}
