// Stand-in for System.ServiceProcess (System.ServiceProcess.dll): ServiceController and its enums,
// with only the members Services Monitor calls. A computer's Service Control Manager is its
// service table (see ServiceTable); a computer with no table can't be reached.
using System.Collections.Generic;
using System.ComponentModel;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1, StartPending = 2, StopPending = 3, Running = 4, ContinuePending = 5, PausePending = 6, Paused = 7
	}

	public enum ServiceStartMode
	{
		Automatic = 2, Manual = 3, Disabled = 4
	}

	public class ServiceController
	{
		string name, machineName;
		ServiceRow row;	// what was read of the table; Refresh() forgets it

		public ServiceController(string name, string machineName)
		{
			this.name = name;
			this.machineName = machineName;
		}

		public string ServiceName { get { return Row().Name; } }
		public ServiceControllerStatus Status { get { return ToStatus(Row().State); } }
		public void Refresh() { row = null; }

		public void Start()
		{
			ServiceRow current = Lookup();
			if (string.Equals(current.StartMode, "Disabled", StringComparison.OrdinalIgnoreCase))
				throw CannotStart(current.Name, 1058, "The service cannot be started, either because it is disabled or because it has no enabled devices associated with it.");
			ServiceTable.SetState(machineName, current.Name, "Running");
		}

		public static ServiceController[] GetServices()
		{
			return GetServices(".");
		}

		public static ServiceController[] GetServices(string machineName)
		{
			List<ServiceRow> rows = ServiceTable.Read(machineName);
			ServiceController[] services = new ServiceController[rows.Count];
			for (int i = 0; i < rows.Count; i++)
				services[i] = new ServiceController(rows[i].Name, machineName) { row = rows[i] };
			return services;
		}

		ServiceRow Row()
		{
			if (row == null)
				row = Lookup();
			return row;
		}

		ServiceRow Lookup()
		{
			ServiceRow found = ServiceTable.Find(machineName, name);
			if (found == null)
				throw new InvalidOperationException("Service " + name + " was not found on computer '" + machineName + "'.",
					new Win32Exception(1060, "The specified service does not exist as an installed service."));
			return found;
		}

		Exception CannotStart(string serviceName, int error, string message)
		{
			return new InvalidOperationException("Cannot start service " + serviceName + " on computer '" + machineName + "'.",
				new Win32Exception(error, message));
		}

		static ServiceControllerStatus ToStatus(string state)
		{
			switch ((state ?? "").ToLowerInvariant())
			{
				case "running": return ServiceControllerStatus.Running;
				case "paused": return ServiceControllerStatus.Paused;
				case "start pending": return ServiceControllerStatus.StartPending;
				case "stop pending": return ServiceControllerStatus.StopPending;
				case "continue pending": return ServiceControllerStatus.ContinuePending;
				case "pause pending": return ServiceControllerStatus.PausePending;
				default: return ServiceControllerStatus.Stopped;
			}
		}
	}
}
