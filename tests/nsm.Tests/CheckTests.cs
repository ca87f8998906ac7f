using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ServicesMonitor;
using Xunit;

public class CheckTests
{
	[Fact]
	public void ScheduledCheckMailsTheReport()
	{
		using (TestFolders folders = new TestFolders())
		using (LoopbackSmtp smtp = new LoopbackSmtp(folders.Root))
		{
			folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped", "W32Time|Windows Time|Auto|Running");
			folders.Table("pc2", "Fax|Fax|Manual|Stopped");
			string argument = ProfileArguments.SaveProfile(TestFolders.Profile(smtp.Port, "pc1", "pc2", "pc3.invalid"));

			new MonitorRunner().Run(new[] { argument });

			string message = Assert.Single(smtp.Messages());
			string body = LoopbackSmtp.Body(message);
			Assert.Contains(">pc1</td>", body);
			Assert.Contains(">Spooler</td>", body);
			Assert.DoesNotContain("W32Time", body);
			Assert.DoesNotContain("Fax", body);
			Assert.StartsWith("Cannot connect to computer pc3.invalid.", LoopbackSmtp.Part(message, "filename=NSM_unreachable_computers.txt"));
			Assert.True(File.Exists(Path.Combine(folders.Data, "StoppedServices.txt")));
		}

		// Given as settings, with the password of a server that asks for one.
		using (TestFolders folders = new TestFolders())
		using (LoopbackSmtp smtp = new LoopbackSmtp(folders.Root, "secret"))
		{
			folders.Table("localhost", "Spooler|Print Spooler|Auto|Stopped");
			new MonitorRunner().Run(new[] { "-smtpserver=127.0.0.1", "-smtpport=" + smtp.Port,
				"-smtpuser=nsm@corp.example", "-smtppassword=secret", "-mailto=admin@corp.example" });
			Assert.Contains(">Spooler</td>", LoopbackSmtp.Body(Assert.Single(smtp.Messages())));
		}
	}

	[Fact]
	public void AuditorKeepsStoppedAutomaticServicesAndNamesUnreachableComputers()
	{
		using (TestFolders folders = new TestFolders())
		{
			folders.Table("pc1",
				"Stopped1|Stopped auto|Auto|Stopped",
				"Running1|Running auto|Auto|Running",
				"Pending1|Starting auto|Auto|Start Pending",
				"Manual1|Stopped manual|Manual|Stopped",
				"Disabled1|Stopped disabled|Disabled|Stopped",
				"Boot1|Stopped boot|Boot|Stopped",
				"System1|Stopped system|System|Stopped");
			ServiceAuditor auditor = new ServiceAuditor(TestFolders.Profile(25, "pc1", "pc2.invalid"));
			auditor.RunChecks();

			List<string> found = auditor.GetStoppedServices()["pc1"].ConvertAll(s => s.ServiceName);
			Assert.Equal(new[] { "Stopped1", "Boot1", "System1" }, found.ToArray());
			NameValuePair error = Assert.Single(auditor.GetErrors());
			Assert.Equal("pc2.invalid", error.Name);
			Assert.StartsWith("Cannot connect to computer pc2.invalid.", error.Value);
		}
	}

	[Fact]
	public void FreeEditionChecksTenComputersAndListsTheRest()
	{
		using (TestFolders folders = new TestFolders())
		{
			string[] computers = new string[12];
			for (int i = 0; i < computers.Length; i++)
			{
				computers[i] = "host" + (i + 1);
				folders.Table(computers[i], "Svc|Service|Auto|Stopped");
			}
			ServiceAuditor auditor = new ServiceAuditor(TestFolders.Profile(25, computers));
			auditor.RunChecks();
			Assert.Equal(10, auditor.GetStoppedServices().Count);
			Assert.Equal(new[] { "host11", "host12" }, auditor.UncheckedServers.ToArray());
			Assert.Contains("host11<br>host12<br>", SupportInfoBuilder.BuildServerList(auditor.UncheckedServers));

			AppStartup.IsFullVersion = true;
			auditor = new ServiceAuditor(TestFolders.Profile(25, computers));
			auditor.RunChecks();
			Assert.Equal(12, auditor.GetStoppedServices().Count);
			Assert.Empty(auditor.UncheckedServers);
		}
	}

	[Fact]
	public void OnlyNewProblemsCountAgainstTheStateFiles()
	{
		using (TestFolders folders = new TestFolders())
		{
			CTaskInfo task = TestFolders.Profile(25, "pc1", "pc2");
			folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped", "Dhcp|DHCP Client|Auto|Running");
			folders.Table("pc2", "Fax|Fax|Manual|Stopped");
			ServiceAuditor first = Audit(task);
			Assert.True(first.HasNewStoppedServices(AppStartup.LoadStoppedServices()));
			AppStartup.SaveUnreachableComputers(first.GetErrors());
			AppStartup.SaveStoppedServices(first.GetStoppedServices());

			ServiceAuditor same = Audit(task);
			Assert.False(same.HasNewStoppedServices(AppStartup.LoadStoppedServices()));
			Assert.False(same.HasNewUnreachableComputers(AppStartup.LoadUnreachableComputers()));

			folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped", "Dhcp|DHCP Client|Auto|Stopped");
			File.Delete(Path.Combine(folders.Tables, "pc2.txt"));
			ServiceAuditor worse = Audit(task);
			Assert.True(worse.HasNewStoppedServices(AppStartup.LoadStoppedServices()));
			Assert.True(worse.HasNewUnreachableComputers(AppStartup.LoadUnreachableComputers()));
			AppStartup.SaveUnreachableComputers(worse.GetErrors());
			Assert.Equal(new[] { "pc2" }, AppStartup.LoadUnreachableComputers().ToArray());
		}
	}

	static ServiceAuditor Audit(CTaskInfo task)
	{
		ServiceAuditor auditor = new ServiceAuditor(task);
		auditor.RunChecks();
		return auditor;
	}

	[Fact]
	public void ArgumentsLoadTheProfileOrApplySettingsOrAreRefused()
	{
		using (new TestFolders())
		{
			CTaskInfo task = new CTaskInfo(true);
			Assert.True(ProfileArguments.TryParseCommandLine(ProfileArguments.SaveProfile(TestFolders.Profile(2526, "pc1", "pc2")), ref task));
			Assert.Equal(new[] { "pc1", "pc2" }, task.ServerList.ToArray());
			Assert.Equal(2526, task.nSmtpPort);

			task = new CTaskInfo(false);
			Assert.True(ProfileArguments.ParseArguments(new[] { "-servers=pc1;pc2\\ignored", "-smtpport=2527",
				"-mailto=a@corp.example;b@corp.example", "-userparameters=%computer%;%service%", "-sendreport=false" }, ref task));
			Assert.Equal(new[] { "pc1", "pc2" }, task.ServerList.ToArray());
			Assert.Equal(2527, task.nSmtpPort);
			Assert.Equal(2, task.lstAdminAddrs.Count);
			Assert.Equal("%computer% %service%", task.strUserParameters);
			Assert.False(task.bSendReport);
			Assert.True(ProfileArguments.TryParseCommandLine("-smtpport=2528 -sendreport=true ", ref task));
			Assert.True(task.bSendReport);

			Assert.False(ProfileArguments.ParseArguments(new[] { "-unknown=1" }, ref task));
			Assert.False(ProfileArguments.ParseArguments(new[] { "servers=pc1" }, ref task));
			Assert.False(ProfileArguments.ParseArguments(new[] { "-servers" }, ref task));
			Assert.False(ProfileArguments.ParseArguments(new string[0], ref task));
		}
	}

	[Fact]
	public void CheckWithUnknownArgumentOrAbsentMailServerEndsNormally()
	{
		using (TestFolders folders = new TestFolders())
		using (StringWriter log = new StringWriter())
		{
			TextWriterTraceListener listener = new TextWriterTraceListener(log);
			Trace.Listeners.Add(listener);
			try
			{
				folders.Table("pc1", "Spooler|Print Spooler|Auto|Stopped");
				new MonitorRunner().Run(new[] { "-unknown=1" });
				Assert.Contains("Invalid parameters", log.ToString());
				Assert.False(File.Exists(Path.Combine(folders.Data, "StoppedServices.txt")));

				int closedPort = LoopbackSmtp.FreePort();
				new MonitorRunner().Run(new[] { ProfileArguments.SaveProfile(TestFolders.Profile(closedPort, "pc1")) });
				Trace.Flush();
				Assert.Contains("Cannot send the e-mail to admin@corp.example", log.ToString());
				Assert.True(File.Exists(Path.Combine(folders.Data, "StoppedServices.txt")));
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
		}
	}
}
