using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NetWrixLib;
using ServicesMonitor;
using Xunit;

public class SettingsTests
{
	static object Call(object owner, string method, params object[] arguments)
	{
		return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
	}

	[Fact]
	public void SavedProfileIsWhatTheTaskArgumentsLoadIntoTheWindow()
	{
		using (new TestFolders())
		{
			CTaskInfo saved = TestFolders.Profile(2525, "pc1", "pc2");
			saved.bCheckAutoSrervices = false;
			string error = string.Empty;
			Assert.True(CScheduledTaskMaster.SetScheduledTaskInfo(ProfileArguments.SaveProfile(saved), true, "CORP\\nsm", "secret",
				DateTime.Now, 10, 1430, ref error));

			CTaskInfo loaded = new CTaskInfo(true);
			ProfileArguments.TryParseCommandLine(CScheduledTaskMaster.GetCmdLineParameters(), ref loaded);
			Assert.Equal(new[] { "pc1", "pc2" }, loaded.ServerList.ToArray());
			Assert.Equal(2525, loaded.nSmtpPort);
			Assert.Equal("127.0.0.1", loaded.strSmtpServer);
			Assert.Equal(new object[] { "admin@corp.example" }, loaded.lstAdminAddrs.ToArray());
			Assert.False(loaded.bCheckAutoSrervices);
		}
	}

	[Fact]
	public void ExportedComputerListImportsBackTheSame()
	{
		using (TestFolders folders = new TestFolders())
		using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(25, "pc1", "srv-2", "pc3")))
		using (SaveFileDialog file = new SaveFileDialog())
		{
			file.FileName = Path.Combine(folders.Root, "computers.txt");
			Call(form, "WriteDomainList", file);
			File.AppendAllText(file.FileName, "PC1\n\nSRV-4\n");

			Call(form, "ReadDomainList", file);
			ListView domains = TestFolders.Field<ListView>(form, "domainListView");
			string[] names = new string[domains.Items.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = domains.Items[i].Text;
			Assert.Equal(new[] { "pc1", "srv-2", "pc3", "srv-4" }, names);
		}
	}

	[Fact]
	public void EditedComputerNameStaysAndEmptyLineGoes()
	{
		using (new TestFolders())
		using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(25, "pc1")))
		{
			ListView domains = TestFolders.Field<ListView>(form, "domainListView");
			domains.Items.Add(string.Empty);
			LabelEditEventArgs typed = new LabelEditEventArgs(1, "pc2");
			Call(form, "domainListView_AfterLabelEdit", domains, typed);
			Assert.False(typed.CancelEdit);
			Assert.Equal(2, domains.Items.Count);

			LabelEditEventArgs empty = new LabelEditEventArgs(1, null);
			Call(form, "domainListView_AfterLabelEdit", domains, empty);
			Assert.Single(domains.Items);
		}
	}
}
