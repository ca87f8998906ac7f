// Stand-in for the maker's NetWrixLib: event log and trace helpers.
// CEventLog stands for the Windows event log, TraceHelper for the program's trace setup.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace NetWrixLib
{
	// Writes events to "<source>-events.log" in the temp folder instead of the Windows event log.
	public class CEventLog
	{
		static string sourceId = "Application";
		static CEventLog instance = new CEventLog();
		static readonly object sync = new object();

		public static void SetSourceId(string source)
		{
			if (!string.IsNullOrEmpty(source))
				sourceId = source;
		}

		public static CEventLog GetInstance()
		{
			return instance;
		}

		static string GetLogPath()
		{
			return Path.Combine(Path.GetTempPath(), SafeFileName(sourceId) + "-events.log");
		}

		public void LogEvent(string type, string message)
		{
			lock (sync)
				File.AppendAllText(GetLogPath(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + sourceId + "\t"
					+ message + Environment.NewLine);
		}

		internal static string SafeFileName(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}
	}

	public static class TraceHelper
	{
		const string ListenerName = "NetWrixLibTraceLog";

		// Sends every Trace line to "<program>.log" in the temp folder.
		public static void InitTracing()
		{
			Trace.AutoFlush = true;
			Assembly entry = Assembly.GetEntryAssembly();
			string name = entry != null ? entry.GetName().Name : "application";
			string path = Path.Combine(Path.GetTempPath(), CEventLog.SafeFileName(name) + ".log");
			Trace.Listeners.Add(new TextWriterTraceListener(path, ListenerName));
		}

		// Traces the error; shows it too unless the program was started by the scheduler.
		public static void HandleError(IWin32Window owner, bool scheduled, Exception ex)
		{
			Trace.TraceError(ex.ToString());
			if (!scheduled)
				MessageBox.Show(owner, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
