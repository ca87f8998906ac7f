using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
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
		AppStartup.UnreachableComputers = AppStartup.LoadUnreachableComputers();
		AppStartup.StoppedServices = AppStartup.LoadStoppedServices();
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

	// Runs click, answering each dialog that it opens: a message box is read and cancelled; another dialog gets
	// the next typed text in its first text box (or editable combo box) and its AcceptButton clicked, or is
	// cancelled when nothing is left to type, when it stays open after its answer or when it is shown again. Returns
	// the texts of the message boxes.
	public static List<string> Answering(Action click, params string[] typed)
	{
		List<string> shown = new List<string>();
		Queue<string> texts = new Queue<string>(typed);
		HashSet<Form> answered = new HashSet<Form>();
		HashSet<Form> closing = new HashSet<Form>();
		using (Timer timer = new Timer { Interval = 100 })
		{
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
				if (!dialog.Modal || dialog.DialogResult != DialogResult.None && closing.Contains(dialog))
					return;
				FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				Control box = null;
				foreach (Control control in dialog.Controls)
					if (box == null && (control is TextBox || control is ComboBox && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown))
						box = control;
				if (message != null)
					shown.Add((string)message.GetValue(dialog));
				if (closing.Add(dialog))
					dialog.FormClosed += delegate { closing.Remove(dialog); };
				if (message == null && box != null && texts.Count > 0 && dialog.AcceptButton != null && answered.Add(dialog))
				{
					box.Text = texts.Dequeue();
					dialog.BeginInvoke(new Action(dialog.AcceptButton.PerformClick));
				}
				else
					dialog.DialogResult = DialogResult.Cancel;
			};
			timer.Start();
			click();
		}
		return shown;
	}

	public void Dispose()
	{
		try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}
