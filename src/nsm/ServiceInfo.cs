/*
 * Carries one service's machine name, display name and service name, plus its run status and start
 * mode, all set once by the constructor.
 */
using System.ServiceProcess;

public sealed class ServiceInfo
{ 
	public string ComputerName;	   	
	public string DisplayName;
	public string ServiceName;
	ServiceControllerStatus status;
	ServiceStartMode startMode;
	public ServiceInfo(string computerName, string displayName, string serviceName, ServiceControllerStatus serviceStatus, ServiceStartMode serviceStartMode)
	{	
		ComputerName = computerName;
        ServiceName = serviceName;
		status = serviceStatus;
		startMode = serviceStartMode;
		DisplayName = displayName;
	}
}
