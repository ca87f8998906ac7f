using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ServicesMonitor;
using Xunit;

// The full edition's jobs; each test sets AppStartup.IsFullVersion itself (the free edition never does).
public class FullEditionTests
{
	static T Get<T>(object owner, string name)
	{
		return TestFolders.Field<T>(owner, name);
	}

	static List<string> Actions(ServiceAuditor auditor, string service)
	{
		foreach (KeyValuePair<ServiceInfo, BoolDictionary> pair in auditor.GetResults())
			if (pair.Key.ServiceName == service)
				return new List<string>(pair.Value.Keys);
		return null;
	}

	static ServiceAuditor CheckAndAct(CTaskInfo task)
	{
		ServiceAuditor auditor = new ServiceAuditor(task);
		auditor.RunChecks();
		auditor.ApplyRemediation();
		return auditor;
	}

	[Fact]
	public void ExcludeListMadeInTheDialogLeavesTheServicesOut()
	{
		using (TestFolders folders = new TestFolders())
		{
			AppStartup.IsFullVersion = true;
			folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped", "W32Time|Windows Time|Auto|Stopped", "Dhcp|DHCP Client|Auto|Stopped");
			folders.Table("pc2", "W32Time|Windows Time|Auto|Stopped");
			folders.Table("localhost", "W32Time|Windows Time|Auto|Running");
			ListView entries = new ListView();
			foreach (string state in new[] { "pc1", "LocalMachineState" })
			{
				ServiceSelectionForm picker = new ServiceSelectionForm(new[] { "pc1", "pc2" }, entries, "Exclude");
				Get<ComboBox>(picker, "cbStates").Text = state;
				if (state == "pc1")
					typeof(ServiceSelectionForm).GetMethod("btnLMTGetValue_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { null, EventArgs.Empty });
				Get<ComboBox>(picker, "cbTaskValue").SelectedItem = state == "pc1" ? "Spooler" : "W32Time";
				typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Button>(picker, "btnOK"), new object[] { EventArgs.Empty });
			}
			ArrayList list = new ArrayList();
			foreach (ListViewItem item in entries.Items)
				list.Add(item.Name);
			using (SchedulerSettingsForm form = new SchedulerSettingsForm(new CTaskInfo(true)))
				AppStartup.ExcludedServices = (Dictionary<string, List<string>>)typeof(SchedulerSettingsForm)
					.GetMethod("ToServerServiceMap", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { list });
			AppStartup.SaveAllConfig();
			Assert.Equal(new[] { "pc1\\Spooler", "W32Time" }, File.ReadAllLines(Path.Combine(folders.Data, "ExcludeServices.txt")));

			AppStartup.LoadAllConfig();
			CTaskInfo task = TestFolders.Profile(25, "pc1", "pc2");
			task.bUseOmitServices = true;
			ServiceAuditor auditor = new ServiceAuditor(task);
			auditor.RunChecks();
			Assert.Equal(new[] { "pc1" }, new List<string>(auditor.GetStoppedServices().Keys).ToArray());
			Assert.Equal("Dhcp", Assert.Single(auditor.GetStoppedServices()["pc1"]).ServiceName);

			// A state that sorts before the local entry is no local entry; the local entry, chosen or typed over, lists this
			// computer's services, also through Get State List, and they stay when the focus moves on to pick one.
			foreach (string state in new[] { "dc1", "pc1" })
				using (ServiceSelectionForm picker = new ServiceSelectionForm(new[] { state }, entries, "Exclude"))
				{
					picker.Show();
					Application.DoEvents();
					ComboBox states = Get<ComboBox>(picker, "cbStates");
					ComboBox services = Get<ComboBox>(picker, "cbTaskValue");
					Assert.Equal(state == "dc1" ? 0 : 1, services.Items.Count);
					states.Focus();
					states.SelectedItem = "LocalMachineState";
					states.SelectAll();
					states.SelectedText = "localmachinestate";
					Assert.Empty(TestFolders.Answering(Get<Button>(picker, "btnLMTGetValue").PerformClick));
					services.Focus();
					Assert.Equal("W32Time", Assert.Single(services.Items));
				}
		}
	}

	[Fact]
	public void IncludedServiceIsCheckedEvenWhenNotAutomatic()
	{
		using (TestFolders folders = new TestFolders())
		{
			AppStartup.IsFullVersion = true;
			folders.Table("pc1", "Fax|Fax|Manual|Stopped", "Spooler|Print Spooler|Manual|Stopped");
			File.WriteAllLines(Path.Combine(folders.Data, "IncludeServices.txt"), new[] { "pc1\\Fax" });
			AppStartup.LoadAllConfig();
			AppStartup.IncludedServices["pc1"][0] = AppStartup.IncludedServices["pc1"][0].ToLower();
			CTaskInfo task = TestFolders.Profile(25, "pc1");
			task.bUseIncludeServices = true;
			ServiceAuditor auditor = new ServiceAuditor(task);
			auditor.RunChecks();
			Assert.Equal("Fax", Assert.Single(auditor.GetStoppedServices()["pc1"]).ServiceName);
		}
	}

	[Fact]
	public void UserProgramRunsForEachStoppedServiceAndTheReportSaysSo()
	{
		using (TestFolders folders = new TestFolders())
		using (LoopbackSmtp smtp = new LoopbackSmtp(folders.Root))
		{
			AppStartup.IsFullVersion = true;
			folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped");
			string output = Path.Combine(folders.Root, "ran.txt");
			CTaskInfo profile = TestFolders.Profile(smtp.Port, "pc1");
			profile.bUserProgram = true;
			profile.strUserProgram = "/bin/sh";
			profile.strUserParameters = "-c \"echo $0 $1 >> " + output + "\" %computer% %service%";

			new MonitorRunner().Run(new[] { ProfileArguments.SaveProfile(profile) });

			for (int i = 0; i < 50 && !File.Exists(output); i++)
				Thread.Sleep(100);
			Assert.Equal("pc1 Spooler", File.ReadAllText(output).Trim());
			Assert.Contains("The user program was started.", LoopbackSmtp.Body(Assert.Single(smtp.Messages())));
		}
	}

	[Fact]
	public void StoppedServiceIsStartedAndDisabledOneReportsTheFailure()
	{
		using (TestFolders folders = new TestFolders())
		{
			AppStartup.IsFullVersion = true;
			folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped", "Fax|Fax|Disabled|Stopped");
			AppStartup.IncludedServices["pc1"] = new List<string> { "fax" };
			CTaskInfo task = TestFolders.Profile(25, "pc1");
			task.bUseIncludeServices = true;
			task.bStartService = true;

			ServiceAuditor auditor = CheckAndAct(task);
			Assert.Equal(new[] { "The service was started." }, Actions(auditor, "Spooler").ToArray());
			Assert.Contains("disabled", Assert.Single(Actions(auditor, "Fax")));
			Assert.Contains("Spooler|Print Spooler|Auto|Running", File.ReadAllLines(Path.Combine(folders.Tables, "pc1.txt")));
			Assert.Equal("Fax", Assert.Single(auditor.GetStoppedServices()["pc1"]).ServiceName);
		}
	}

	[Fact]
	public void ComputersWithStoppedServicesAreRebootedUnlessListed()
	{
		using (TestFolders folders = new TestFolders())
		{
			AppStartup.IsFullVersion = true;
			string stubs = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(stubs, "stubs")))
				stubs = Path.GetDirectoryName(stubs);
			string requests = Path.Combine(folders.Root, "shutdown.log");
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs", "shutdown") + Path.PathSeparator + path);
			Environment.SetEnvironmentVariable("NSM_SHUTDOWN_LOG", requests);
			try
			{
				folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped");
				folders.Table("pc2", "Spooler|Print Spooler|Auto|Stopped");
				File.WriteAllLines(Path.Combine(folders.Data, "NoReboot.txt"), new[] { "# never rebooted", "pc2" });
				AppStartup.LoadAllConfig();
				CTaskInfo task = TestFolders.Profile(25, "pc1", "pc2");
				task.bRebootComp = true;

				ServiceAuditor auditor = CheckAndAct(task);
				Assert.Equal(new[] { "Computer pc1 is being rebooted." }, Actions(auditor, "Spooler").ToArray());
				string request = Assert.Single(File.ReadAllLines(requests));
				Assert.EndsWith("shutdown.exe /r /f /t 10 /m \\pc1", request);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Environment.SetEnvironmentVariable("NSM_SHUTDOWN_LOG", null);
			}
		}
	}

	[Fact]
	public void ScheduledFullEditionWithEndedEvaluationMailsTheFailureNotice()
	{
		using (TestFolders folders = new TestFolders())
		using (LoopbackSmtp smtp = new LoopbackSmtp(folders.Root))
		{
			AppStartup.IsFullVersion = true;
			string argument = ProfileArguments.SaveProfile(TestFolders.Profile(smtp.Port, "pc1"));

			new MonitorRunner().SendFailureNotice(new[] { argument });
			Assert.Contains("evaluation has ended", LoopbackSmtp.Body(Assert.Single(smtp.Messages())));
		}
	}
}
