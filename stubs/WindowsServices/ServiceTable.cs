// Stand-in helper (not a Windows API): finds, reads and rewrites the service table of a computer,
// the text file <computer>.txt in WINSERVICES_DIR that takes the place of that computer's WMI
// Win32_Service class and Service Control Manager. A line per service: Name|DisplayName|StartMode|State.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace System.ServiceProcess
{
	internal sealed class ServiceRow
	{
		public string Name, DisplayName, StartMode, State;
	}

	internal static class ServiceTable
	{
		static readonly object Gate = new object();

		// The computer's file, found regardless of case; a computer without one can't be reached.
		static string FileOf(string computer)
		{
			computer = (computer ?? "").Trim();
			if (computer.Length == 0 || computer == ".")
				computer = "localhost";
			string dir = Environment.GetEnvironmentVariable("WINSERVICES_DIR");
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileName(file), computer + ".txt", StringComparison.OrdinalIgnoreCase))
						return file;
			throw RpcUnavailable();
		}

		// A service of a line, or null for a line without four fields.
		static ServiceRow Parse(string line)
		{
			string[] fields = line.Trim().Split('|');
			if (fields.Length < 4)
				return null;
			return new ServiceRow { Name = fields[0].Trim(), DisplayName = fields[1].Trim(), StartMode = fields[2].Trim(), State = fields[3].Trim() };
		}

		static Exception RpcUnavailable()
		{
			return new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
		}

		public static List<ServiceRow> Read(string computer)
		{
			lock (Gate)
			{
				List<ServiceRow> rows = new List<ServiceRow>();
				foreach (string line in File.ReadAllLines(FileOf(computer)))
				{
					ServiceRow row = Parse(line);
					if (row != null)
						rows.Add(row);
				}
				return rows;
			}
		}

		// The service named so (by Name first, then by DisplayName, regardless of case), or null.
		public static ServiceRow Find(string computer, string name)
		{
			ServiceRow byDisplayName = null;
			foreach (ServiceRow row in Read(computer))
				if (string.Equals(row.Name, name, StringComparison.OrdinalIgnoreCase))
					return row;
				else if (byDisplayName == null && string.Equals(row.DisplayName, name, StringComparison.OrdinalIgnoreCase))
					byDisplayName = row;
			return byDisplayName;
		}

		// Rewrites the State field of the service's line; every other line stays as it was.
		public static void SetState(string computer, string serviceName, string state)
		{
			lock (Gate)
			{
				string file = FileOf(computer);
				string[] lines = File.ReadAllLines(file);
				for (int i = 0; i < lines.Length; i++)
				{
					ServiceRow row = Parse(lines[i]);
					if (row == null || !string.Equals(row.Name, serviceName, StringComparison.OrdinalIgnoreCase))
						continue;
					string[] fields = lines[i].Split('|');
					fields[3] = state;
					lines[i] = string.Join("|", fields);
					break;
				}
				File.WriteAllLines(file, lines);
			}
		}
	}
}
