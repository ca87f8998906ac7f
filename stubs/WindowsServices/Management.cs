// Stand-in for System.Management (WMI, System.Management.dll), with only the members Services Monitor
// calls: "select * from Win32_Service" on \\computer\ROOT\CIMV2 is answered from that computer's
// service table (see ServiceTable); a computer with no table can't be reached.
using System.Collections;
using System.Collections.Generic;
using System.ServiceProcess;

namespace System.Management
{
	public class ConnectionOptions
	{
	}

	public class ManagementScope
	{
		internal readonly string Computer;

		// path: \\computer\ROOT\CIMV2 (a path without \\computer means this computer)
		public ManagementScope(string path, ConnectionOptions options)
		{
			string text = (path ?? "").Replace('/', '\\');
			Computer = text.StartsWith(@"\\") ? text.Split('\\')[2] : "";
		}
	}

	public class ObjectQuery
	{
		public ObjectQuery(string query)
		{
		}
	}

	public class ManagementObjectSearcher
	{
		readonly ManagementScope scope;

		// Every query is taken as "select * from Win32_Service".
		public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
		{
			this.scope = scope;
		}

		public ManagementObjectCollection Get()
		{
			return new ManagementObjectCollection(ServiceTable.Read(scope.Computer));
		}

		// Holds no connection, so nothing to release.
		public void Dispose()
		{
		}
	}

	public class ManagementObjectCollection : IEnumerable<ManagementObject>
	{
		readonly List<ServiceRow> rows;

		internal ManagementObjectCollection(List<ServiceRow> rows)
		{
			this.rows = rows;
		}

		public IEnumerator<ManagementObject> GetEnumerator()
		{
			foreach (ServiceRow row in rows)
				yield return new ManagementObject(row);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		// Holds only the rows read, so nothing to release.
		public void Dispose()
		{
		}
	}

	public class ManagementObject
	{
		readonly ServiceRow row;

		internal ManagementObject(ServiceRow row)
		{
			this.row = row;
		}

		// A Win32_Service property: Name, DisplayName, StartMode or State (names regardless of case, as in WMI).
		public object this[string propertyName]
		{
			get
			{
				switch ((propertyName ?? "").ToLowerInvariant())
				{
					case "name": return row.Name;
					case "displayname": return row.DisplayName;
					case "startmode": return row.StartMode;
					case "state": return row.State;
					default: throw new ArgumentException("Not found", "propertyName");
				}
			}
		}
	}
}
