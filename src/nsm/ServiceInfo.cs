using System.ServiceProcess;

public sealed class ServiceInfo
{ 
	public string Name;	   	
	public string DisplayName;
	public string Description;
	ServiceControllerStatus status;
	ServiceStartMode startMode;
	public ServiceInfo(string name, string displayName, string description, ServiceControllerStatus serviceStatus, ServiceStartMode serviceStartMode)
	{	
		Name = name;
        Description = description;
		status = serviceStatus;
		startMode = serviceStartMode;
		DisplayName = displayName;
	}
}
