using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Debian's python3-aiosmtpd on loopback, keeping every message it receives in a maildir;
// given a password, it takes mail only after AUTH as nsm@corp.example with that password.
public sealed class LoopbackSmtp : IDisposable
{
	public readonly int Port;
	readonly string maildir;
	readonly Process server;

	public LoopbackSmtp(string folder, string password = null)
	{
		Port = FreePort();
		maildir = Path.Combine(folder, "mail");
		string arguments = "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox \"" + maildir + "\"";
		if (password != null)
			arguments = "-c \"import sys,time;from aiosmtpd.controller import Controller;from aiosmtpd.handlers import Mailbox;from aiosmtpd.smtp import AuthResult;"
				+ "Controller(Mailbox(sys.argv[2]),hostname='127.0.0.1',port=int(sys.argv[1]),auth_required=True,auth_require_tls=False,"
				+ "authenticator=lambda *a:AuthResult(success=(a[4].login,a[4].password)==(b'nsm@corp.example',sys.argv[3].encode()))).start();time.sleep(1e6)\" "
				+ Port + " \"" + maildir + "\" " + password;
		server = Process.Start(new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false });
		for (int i = 0; i < 100; i++)
		{
			try { using (new TcpClient("127.0.0.1", Port)) return; }
			catch (SocketException) { Thread.Sleep(100); }
		}
		throw new InvalidOperationException("The SMTP server did not start.");
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// The received messages, raw.
	public string[] Messages()
	{
		string folder = Path.Combine(maildir, "new");
		if (!Directory.Exists(folder))
			return new string[0];
		string[] files = Directory.GetFiles(folder);
		Array.Sort(files, (a, b) => File.GetLastWriteTimeUtc(a).CompareTo(File.GetLastWriteTimeUtc(b)));
		return Array.ConvertAll(files, File.ReadAllText);
	}

	// The HTML body of a received message.
	public static string Body(string message)
	{
		return Part(message, "content-type: text/html");
	}

	// The decoded part of a received message whose headers hold the given text.
	public static string Part(string message, string header)
	{
		message = message.Replace("\r\n", "\n");
		int start = message.IndexOf(header, StringComparison.OrdinalIgnoreCase);
		int blank = message.IndexOf("\n\n", start) + 2;
		int end = message.IndexOf("\n\n", blank);
		string text = message.Substring(blank, (end < 0 ? message.Length : end) - blank);
		return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(text.Replace("\n", string.Empty))).TrimStart('\uFEFF');
	}

	public void Dispose()
	{
		try { server.Kill(); server.WaitForExit(5000); } catch (InvalidOperationException) { }
	}
}
