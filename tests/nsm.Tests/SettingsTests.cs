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

	static Button Button(Form form, string name)
	{
		return TestFolders.Field<Button>(form, name);
	}

	[Fact]
	public void OkSavesTheProfileAndTheTaskWhoseArgumentsLoadIntoANewWindow()
	{
		using (TestFolders folders = new TestFolders())
		using (LoopbackSmtp smtp = new LoopbackSmtp(folders.Root))
		{
			using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(smtp.Port, "pc1")))
			{
				form.Show();
				string message = Assert.Single(TestFolders.Answering(Button(form, "okButton").PerformClick, string.Empty));
				Assert.StartsWith("The scheduled task was not saved: ", message);
				Assert.False(CScheduledTaskMaster.IsCreated);
			}

			using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(smtp.Port, "pc1", "pc2")))
			{
				form.Show();
				string message = Assert.Single(TestFolders.Answering(Button(form, "okButton").PerformClick, "CORP\\nsm"));
				Assert.Equal("The settings were saved and the check is scheduled. Reports go to the recipients.", message);
			}
			Assert.Contains("Services Monitor settings", Assert.Single(smtp.Messages()));

			CTaskInfo loaded = new CTaskInfo(true);
			Assert.True(ProfileArguments.TryParseCommandLine(CScheduledTaskMaster.GetCmdLineParameters(), ref loaded));
			using (SchedulerSettingsForm form = new SchedulerSettingsForm(loaded))
			{
				ListView domains = TestFolders.Field<ListView>(form, "domainListView");
				Assert.Equal(new[] { "pc1", "pc2" }, new[] { domains.Items[0].Text, domains.Items[1].Text });
				Assert.Equal(smtp.Port.ToString(), TestFolders.Field<NumericTextBox>(form, "portTextBox").Text);
				Assert.Equal("admin@corp.example", TestFolders.Field<TextBox>(form, "recipientsTextBox").Text);
			}
		}
	}

	[Fact]
	public void SendTestMailsEveryRecipientOrAsksForTheServer()
	{
		using (TestFolders folders = new TestFolders())
		using (LoopbackSmtp smtp = new LoopbackSmtp(folders.Root))
		using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(smtp.Port, "pc1")))
		{
			form.Show();
			TestFolders.Field<TextBox>(form, "recipientsTextBox").Text = "a@corp.example; b@corp.example";
			string shown = Assert.Single(TestFolders.Answering(Button(form, "sendTestButton").PerformClick));
			Assert.Contains("a@corp.example; b@corp.example", shown);
			string message = Assert.Single(smtp.Messages());
			Assert.Contains("X-RcptTo: a@corp.example, b@corp.example", message);

			TestFolders.Field<TextBox>(form, "smtpServerTextBox").Text = string.Empty;
			Assert.Equal(new[] { "Please enter the SMTP server." }, TestFolders.Answering(Button(form, "sendTestButton").PerformClick).ToArray());
			Assert.Single(smtp.Messages());
		}
	}

	[Fact]
	public void FreeEditionRefusesTheIncludeList()
	{
		using (new TestFolders())
		using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(25, "pc1")))
		{
			form.Show();
			CheckBox include = TestFolders.Field<CheckBox>(form, "includeServicesCheckBox");
			string shown = Assert.Single(TestFolders.Answering(() => include.Checked = true));
			Assert.Equal("This option is available in the full edition of Services Monitor only.", shown);
			Assert.False(include.Checked);
		}
	}

	[Fact]
	public void ExportedComputerListImportsBackTheSame()
	{
		using (TestFolders folders = new TestFolders())
		using (SchedulerSettingsForm form = new SchedulerSettingsForm(TestFolders.Profile(25, "pc1", "srv-2", "pc3")))
		{
			form.Show();
			string file = Path.Combine(folders.Root, "computers.txt");
			TestFolders.Answering(Button(form, "exportButton").PerformClick, file);
			File.AppendAllText(file, "PC1\n\nSRV-4\n");

			TestFolders.Answering(Button(form, "importButton").PerformClick, file);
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
