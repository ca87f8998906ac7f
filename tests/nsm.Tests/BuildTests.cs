using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ServicesMonitor;
using Xunit;

public class BuildTests
{
	[Fact]
	public void SettingsWindowShowsTheTaskValues()
	{
		using (new TestFolders())
		{
			CTaskInfo info = new CTaskInfo(false);
			info.ServerList = new List<string> { "srv1", "srv2" };
			info.strSmtpServer = "mail.corp.example";
			info.nSmtpPort = 2525;
			info.strSmtpUser = "nsm@corp.example";
			info.lstAdminAddrs = new ArrayList { "a@corp.example", "b@corp.example" };
			info.bSendReport = true;
			info.bCheckAutoSrervices = false;

			using (SchedulerSettingsForm form = new SchedulerSettingsForm(info))
			{
				ListView domains = TestFolders.Field<ListView>(form, "domainListView");
				Assert.Equal(new[] { "srv1", "srv2" }, new[] { domains.Items[0].Text, domains.Items[1].Text });
				Assert.Equal(2, domains.Items.Count);
				Assert.Equal("mail.corp.example", TestFolders.Field<TextBox>(form, "smtpServerTextBox").Text);
				Assert.Equal("2525", TestFolders.Field<NumericTextBox>(form, "portTextBox").Text);
				Assert.Equal("nsm@corp.example", TestFolders.Field<TextBox>(form, "smtpUserTextBox").Text);
				Assert.Equal("a@corp.example; b@corp.example", TestFolders.Field<TextBox>(form, "recipientsTextBox").Text);
				Assert.True(TestFolders.Field<CheckBox>(form, "sendMailCheckBox").Checked);
				Assert.False(TestFolders.Field<CheckBox>(form, "autoServicesCheckBox").Checked);
			}
		}
	}
}
