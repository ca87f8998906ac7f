#define TRACE
using System;
using System.Net.Mail;
using System.Text;
using System.Diagnostics;
using NetWrixLib;
using System.Net;

public sealed class AlertMailer
{

	#region Private data
	// Private fields
	private string attachmentPath = string.Empty;
	private string mailText;
	private string strSubjectPrefix;
	private string strSubjectSuffix = string.Empty;
	public string LastError = string.Empty;
	private ServicesMonitor.CTaskInfo tiInfo;

	#endregion

	#region Constructors
	public AlertMailer(ServicesMonitor.CTaskInfo taskInfo, string msg)
	{
		tiInfo = taskInfo;
		mailText = msg;
	}
	#endregion

	#region Public methods

	public string GetAttachmentPath()
	{

		return attachmentPath;
	}

	public void SetAttachmentPath(string value)
	{

		attachmentPath = value;
	}

	public string GetSubjectSuffix()
	{
		return strSubjectSuffix;
	}

	public string GetSubjectPrefix()
	{
		return strSubjectPrefix;
	}

	public void SetSubjectSuffix(string value)
	{

		strSubjectSuffix = value;
	}
	public void SetSubjectPrefix(string value)
	{

		strSubjectPrefix = value;
	}

	public bool SendMail()
	{
		bool bRes = false;
		if (mailText.Length == 0)
		{
			mailText = SupportInfoBuilder.FormatHeading(Resources2.GetResourceText079());
			mailText += SupportInfoBuilder.GetLicenseStatus();
			mailText += SupportInfoBuilder.GetUpdateInfo();
			mailText += String.Format(Resources2.GetResourceText062(), string.Empty, ServicesMonitor.CTaskInfo.strError);
			mailText += Resources2.GetResourceText058();
			mailText += SupportInfoBuilder.GetMachineSummary();
			mailText += SupportInfoBuilder.GetProductTitle();
		}
		foreach (string adminAddr in tiInfo.lstAdminAddrs)
		{
			MailMessage mailMessage = new MailMessage();

			mailMessage.Subject = Resources2.GetResourceText076() + GetSubjectSuffix();
			mailMessage.IsBodyHtml = true;
			mailMessage.Body = mailText;
			if (!string.IsNullOrEmpty(GetAttachmentPath()))
			{
				Attachment attachFile = new Attachment(GetAttachmentPath());
				mailMessage.Attachments.Add(attachFile);
			}

			LastError = string.Empty;
			mailMessage.To.Clear();
			try
			{
				mailMessage.To.Add(adminAddr);
				SendSmtpEmail(tiInfo, mailMessage);
				bRes = true;
			}
			catch (System.Runtime.InteropServices.COMException mex)
			{
				LastError = mex.Message + (mex.InnerException != null ? mex.InnerException.Message : string.Empty);
				NetWrixLib.CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149132), String.Format(Resources2.GetResourceText111(), adminAddr, LastError));
				System.Diagnostics.Trace.TraceInformation(String.Format(Resources2.GetResourceText111(), adminAddr, LastError), StringResources.Lookup(1478149132));
			}
			catch (Exception mex)
			{
				LastError = mex.Message + (mex.InnerException != null ? mex.InnerException.Message : string.Empty);
				NetWrixLib.CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149132), String.Format(Resources2.GetResourceText111(), adminAddr, LastError));
				System.Diagnostics.Trace.TraceInformation(String.Format(Resources2.GetResourceText111(), adminAddr, LastError), StringResources.Lookup(1478149132));
			}
			finally
			{
				mailMessage.Dispose();
			}
		}
		return bRes;
	}
	public void SendSummaryMail(ServicesMonitor.CTaskInfo taskInfo)
	{
		if (taskInfo.bTaskScheduled)
		{
			StringBuilder mailText = new StringBuilder();
			mailText.Append(SupportInfoBuilder.FormatHeading(Resources2.GetResourceText077()));
			mailText.Append(SupportInfoBuilder.GetLicenseStatus());
			mailText.Append(SupportInfoBuilder.GetUpdateInfo());
			mailText.Append(this.mailText + StringResources.Lookup(1478149126));
			mailText.Append(SupportInfoBuilder.GetMachineSummary());
			mailText.Append(SupportInfoBuilder.GetProductTitle());

			foreach (string adminAddr in taskInfo.lstAdminAddrs)
			{
				MailMessage mailMessage = new MailMessage();

				mailMessage.Subject = Resources2.GetResourceText077() + GetSubjectSuffix();
				mailMessage.IsBodyHtml = true;
				mailMessage.Body = mailText.ToString();

				LastError = string.Empty;
				mailMessage.To.Clear();
				try
				{
					System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478149361) + adminAddr);
					mailMessage.To.Add(adminAddr);
					SendSmtpEmail(taskInfo, mailMessage);
				}
				catch (System.Runtime.InteropServices.COMException mex)
				{
					LastError = mex.Message + (mex.InnerException != null ? mex.InnerException.Message : string.Empty);
					NetWrixLib.CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149132), String.Format(Resources2.GetResourceText111(), adminAddr, LastError));
					System.Diagnostics.Trace.TraceInformation(String.Format(Resources2.GetResourceText111(), adminAddr, LastError), StringResources.Lookup(1478149132));
				}
				catch (Exception mex)
				{
					LastError = mex.Message + (mex.InnerException != null ? mex.InnerException.Message : string.Empty);
					NetWrixLib.CEventLog.GetInstance().LogEvent(StringResources.Lookup(1478149132), String.Format(Resources2.GetResourceText111(), adminAddr, LastError));
					System.Diagnostics.Trace.TraceInformation(String.Format(Resources2.GetResourceText111(), adminAddr, LastError), StringResources.Lookup(1478149132));
				}
			}
		}
	}
	#endregion


	#region Private methods
	private void SendSmtpEmail(ServicesMonitor.CTaskInfo tiTaskInfo, MailMessage mailMessage)
	{
		SmtpClient sc = new SmtpClient();

		sc.Host = tiTaskInfo.strSmtpServer;

		sc.Port = tiTaskInfo.nSmtpPort;
		sc.Timeout = 1000000;
		NetworkCredential networkCredential = new NetworkCredential(tiTaskInfo.strSmtpUser, tiTaskInfo.strSmtpPass);
		sc.Credentials = networkCredential;
		mailMessage.SubjectEncoding = Encoding.UTF8;
		mailMessage.BodyEncoding = Encoding.UTF8;
		if(tiTaskInfo.strSmtpUser.Contains("@"))
			mailMessage.From = new MailAddress(tiTaskInfo.strSmtpUser);
		else
			mailMessage.From = new MailAddress(tiTaskInfo.strSmtpUser + "@" + tiTaskInfo.strDomainName);

		using (sc) sc.Send(mailMessage);
		mailMessage.Dispose();
	}
	#endregion
}
