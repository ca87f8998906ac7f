// Stand-in for the maker's NetWrixLib: the SMTP settings check (sends a test message).
using System;
using System.Net.Mail;
using System.Windows.Forms;

namespace NetWrixLib
{
	public static class VerifyMail
	{
		// Sends the test message and shows the outcome under caption.
		public static void MailVerify(string recipients, string server, string port, string user, string caption)
		{
			string error = SendTestMessage(recipients, server, port, user);
			if (error == null)
				MessageBox.Show("A test message was sent to " + recipients + ".", caption,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show("The test message could not be sent: " + error, caption,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		// Returns null when sent, else the error text.
		static string SendTestMessage(string recipients, string server, string port, string user)
		{
			string[] addresses = recipients.Split(new char[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				using (MailMessage message = new MailMessage())
				{
					message.From = new MailAddress(user);
					foreach (string address in addresses)
						message.To.Add(address);
					message.Subject = "Test message";
					message.Body = "This is a test message sent to check the SMTP settings.";
					using (SmtpClient client = new SmtpClient(server, int.Parse(port)))
						client.Send(message);
				}
			}
			catch (Exception ex)
			{
				string text = ex.Message;
				if (ex.InnerException != null)
					text += " " + ex.InnerException.Message;
				return text;
			}
			return null;
		}
	}
}
