/*
 * Runs one monitoring pass from command-line arguments. It parses them into the task settings,
 * lets a ServiceAuditor check services, decides whether anything is new or a periodic check is
 * due, and mails a report when needed. Unreachable computers and stopped services from the
 * previous pass, kept by AppStartup, are compared with the current ones and then replaced, so
 * alerts follow changes. Problems collect in the shared static CTaskInfo.strError, which picks the
 * final log message.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using NetWrixLib;
using ServicesMonitor;

internal sealed class MonitorRunner
{
// ReSharper disable once InconsistentNaming
    protected CTaskInfo taskInfo;
    public MonitorRunner()
    {
        // ParseArguments passes this field by reference, so parsing may fill or replace these
        // startup settings.
        taskInfo = AppStartup.TaskInfo;
    }
    public static
            bool isRunning = false;
    public void Run(string[] args)
    {
        System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478149087));
        CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149059), Resources2.GetResourceText054());
        // Without valid arguments nothing is checked, mailed or saved; only the error is logged.
        if (!ParseArguments(args))
        {
            System.Diagnostics.Trace.TraceError(Resources2.GetResourceText023());
            CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478148612), Resources2.GetResourceText023());
        }
        else
        {
            var auditor = new ServiceAuditor(taskInfo);
            try
            {
                auditor.RunChecks();
            }
            catch (System.Exception ex)
            {
                // A failed check does not end the run: the message goes into strError and the pass
                // still compares, reports and saves what the auditor holds.
                CTaskInfo.strError = StringResources.Lookup(1478149044) + ex.Message;
                System.Diagnostics.Trace.TraceError(StringResources.Lookup(1478149015)
                                                       + ex.Message + StringResources.Lookup(1478148732) + ex.StackTrace);
            }
            // Pruning runs before the comparisons below, and only in the full version when the
            // task asks to omit services.
            if (AppStartup.IsFullVersion && taskInfo.bUseOmitServices) auditor.PruneServices(AppStartup.ExcludedServices);
            // These comparisons must come before the Save calls further down, which overwrite the
            // stored lists they compare against.
            bool hasNewUnreachableComputers = auditor.HasNewUnreachableComputers(AppStartup.UnreachableComputers);
            bool hasNewStoppedServices = auditor.HasNewStoppedServices(AppStartup.StoppedServices);
            // A due check counts only when something is stopped or failing; a due check alone
            // sends nothing.
            bool bIsCheckDue = AppStartup.IsCheckDue() && (auditor.GetStoppedServices().Count > 0 ||
                auditor.GetErrors().Count > 0);
            System.Diagnostics.Trace.TraceInformation
                    (StringResources.Lookup(1478148717), hasNewUnreachableComputers || hasNewStoppedServices);
            System.Diagnostics.Trace.TraceInformation
                            (StringResources.Lookup(1478148682), bIsCheckDue);
            if (hasNewUnreachableComputers || hasNewStoppedServices || bIsCheckDue)
            {
                auditor.ApplyRemediation();
                // Sends when reports are on, unless work is pending with no results; new
                // unreachable computers force a report even with reports off. E.g. reports on,
                // pending work, zero results, nothing newly unreachable: no mail.
                if ((taskInfo.bSendReport && !(auditor.GetPendingWork() && auditor.GetResults().Count <= 0))
                    || hasNewUnreachableComputers)
                {
                    System.Diagnostics.Trace.TraceInformation
                                        (StringResources.Lookup(1478148655));
                    string report = BuildReportBody(auditor);
                    System.Diagnostics.Trace.TraceInformation
                                        (StringResources.Lookup(1478148629));
                    // The check time is recorded only after the mail succeeds, so a failed send
                    // leaves it unchanged.
                    if (SendReport(auditor, report))
                        AppStartup.RecordCheckTime();
                }
            }
            // Saved on every parsed run, mailed or not, as the baseline for the next run.
            AppStartup.SaveUnreachableComputers(auditor.GetErrors());
            AppStartup.SaveStoppedServices(auditor.GetStoppedServices());

            if (!string.IsNullOrEmpty(CTaskInfo.strError))
            {
                System.Diagnostics.Trace.TraceError(string.Format(Resources2.GetResourceText015(), CTaskInfo.strError));
                CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478148612), string.Format(Resources2.GetResourceText015(), CTaskInfo.strError));
            }
            else
            {
                System.Diagnostics.Trace.TraceInformation(Resources2.GetResourceText048());
                CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149059), Resources2.GetResourceText048());
            }
        }
        System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478148856));
    }

    private string BuildReportBody(ServiceAuditor auditor)
    {
        var stringBuilder = new StringBuilder();
        try
        {
            stringBuilder.Append(SupportInfoBuilder.FormatHeading(Resources2.GetResourceText076()));
            stringBuilder.Append(SupportInfoBuilder.GetLicenseStatus());
            stringBuilder.Append(SupportInfoBuilder.GetUpdateInfo());
            stringBuilder.Append(SupportInfoBuilder.BuildServerList(auditor.UncheckedServers));
            stringBuilder.Append(SupportInfoBuilder.GetCheckOutcome(!string.IsNullOrEmpty(CTaskInfo.strError),
                auditor.GetErrors().Count > 0));
            if (auditor.GetResults().Count > 0)
            {
                stringBuilder.Append(SupportInfoBuilder.GetLicenseNotice());
                stringBuilder.Append(SupportInfoBuilder.BuildReport(auditor.GetResults(), auditor.GetPendingWork()));
            }
            stringBuilder.Append(SupportInfoBuilder.GetMachineSummary());
            stringBuilder.Append(SupportInfoBuilder.GetProductTitle());
        }
        catch (System.Exception ex)
        {
            System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478148834));
            System.Diagnostics.Trace.TraceInformation(ex.Message);
            System.Diagnostics.Trace.TraceInformation(ex.StackTrace);
            // Keeps any earlier error, so the first failure is what gets logged at the end;
            // sections built before the exception are still returned.
            if (string.IsNullOrEmpty(CTaskInfo.strError))
            {
                CTaskInfo.strError = StringResources.Lookup(1478148789) + Resources2.GetResourceText030() + ex.Message;
                CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478148612), CTaskInfo.strError);
            }
        }
        return stringBuilder.ToString();
    }

    private bool SendReport(ServiceAuditor auditor, string report)
    {
        var mailer = new AlertMailer(taskInfo, report);
        // When any computer failed, each error's Value becomes one line of a file in the user's
        // Personal folder, overwritten each time, and is attached to the mail.
        if (auditor.GetErrors().Count > 0)
        {
            string strPath = Environment.GetFolderPath
                    (Environment.SpecialFolder.Personal) + StringResources.Lookup(1478148772);
            System.Diagnostics.Trace.TraceInformation(
                        StringResources.Lookup(1478148752) + strPath);
            var rw = new StreamWriter(strPath);
            for (int i = 0; i < auditor.GetErrors().Count; i++)
            {
                rw.WriteLine(auditor.GetErrors()[i].Value);
                rw.Flush();
            }
            rw.Close();
            mailer.SetAttachmentPath(strPath);
        }
        return mailer.SendMail();
    }

    protected bool ParseArguments(string[] args)
    {
        return ProfileArguments.ParseArguments(args, ref taskInfo);
    }

    public void SendFailureNotice(string[] args)
    {
        CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149059), Resources2.GetResourceText054());
        // Mails only when the arguments parse; the send result is not checked and nothing is
        // saved.
        if (ParseArguments(args))
        {
            string body = SupportInfoBuilder.FormatHeading(Resources2.GetResourceText079());
            body = body + Resources2.GetResourceText042() + StringResources.Lookup(1478149126);
            body += SupportInfoBuilder.GetMachineSummary();
            body += SupportInfoBuilder.GetProductTitle();
            var mailer = new AlertMailer(taskInfo, body);
            mailer.SendMail();
        }
    }
}
