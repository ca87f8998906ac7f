/*
 * Finds Windows services that should be running on a set of servers but are not, using WMI, and
 * can then act on them. The constructor keeps a task's settings. RunChecks builds per-server
 * settings from the task's server list and the included-services map, then queries each server,
 * one after another or on one thread per server when ParallelMode is set. Results go into
 * dMonitoredService, and servers that could not be queried go into lstServersError. PruneServices
 * and the two HasNew methods compare those results with caller-supplied state. ApplyRemediation
 * then resets dStatusLogReport and, in the full version, runs user programs, reboots computers and
 * starts services in that order, adding outcome entries per service.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Diagnostics;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

using ServicesMonitor;


public sealed class ServiceAuditor
{
    private TimeSpan tsNow;
    private CTaskInfo taskInfo;
    /// <summary>
    /// Computed once in the constructor, so later changes to the task's flags are not reflected
    /// here.
    /// </summary>
    protected bool hasPendingWork = false;

    /// <summary>
    /// Static, so it is shared by every auditor in the process and decides how RunChecks dispatches
    /// servers.
    /// </summary>
    internal static bool ParallelMode = false;

    /// <summary>
    /// Replaced on every RunChecks call with the output of MakeListServerSettings.
    /// </summary>
    private List<ServerSettings> lstCheckServers = new List<ServerSettings>();
    /// <summary>
    /// One entry per server whose WMI query failed, pairing the server name with a reachability
    /// diagnosis. Writes are locked because CheckServer may run on several threads at once.
    /// </summary>
    private List<NameValuePair> lstServersError = new List<NameValuePair>();
    /// <summary>
    /// Keyed by ServerSettings.ServerName and holding only monitored services found not running. A
    /// server with no such services gets no key. RemoveService and PruneServices shrink it during
    /// remediation.
    /// </summary>
    private Dictionary<string, EntryCollection> dMonitoredService = new Dictionary<string, EntryCollection>();
    /// <summary>
    /// Per-service log of remediation outcomes, where the bool marks success. It is rebuilt by
    /// ApplyRemediation and appended to by each action.
    /// </summary>
    private Dictionary<ServiceInfo, BoolDictionary> dStatusLogReport = new Dictionary<ServiceInfo, BoolDictionary>();

    /// <summary>
    /// Filled by RunChecks with the servers dropped by the ten-server limit of the non-full
    /// version.
    /// </summary>
    public List<string> UncheckedServers = new List<string>();

    public ServiceAuditor(CTaskInfo task)
    {
        taskInfo = task;
        tsNow = DateTime.Now.TimeOfDay;

        // True when the task asks for at least one remediation action, for example a task with
        // only bRebootComp set.
        hasPendingWork = task.bUserProgram || task.bRebootComp || task.bStartService;
    }

    public bool GetPendingWork()
    {
        return hasPendingWork;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so later remediation calls change what the
    /// caller holds.
    /// </summary>
    public Dictionary<ServiceInfo, BoolDictionary> GetResults()
    {
        return dStatusLogReport;
    }

    public Dictionary<string, EntryCollection> GetStoppedServices()
    {
        return dMonitoredService;
    }

    public List<NameValuePair> GetErrors()
    {
        return lstServersError;
    }

    #region Static

    /// <summary>
    /// Maps the WMI State text to the enum. "Unknown" is treated as Stopped, so such a service
    /// counts as not running and gets reported. Any other unrecognised text throws FormatException,
    /// which GetWmiServices catches per service, logging it and skipping that service.
    /// </summary>
    private static ServiceControllerStatus GetServiceControllerStatus(string str)
    {
        switch (str)
        {
            case "Running":
                return ServiceControllerStatus.Running;
            case "Stopped":
                return ServiceControllerStatus.Stopped;
            case "Paused":
                return ServiceControllerStatus.Paused;
            case "Stop Pending":
                return ServiceControllerStatus.StopPending;
            case "Start Pending":
                return ServiceControllerStatus.StartPending;
            case "Continue Pending":
                return ServiceControllerStatus.ContinuePending;
            case "Pause Pending":
                return ServiceControllerStatus.PausePending;
            case "Unknown":
                return ServiceControllerStatus.Stopped;
            default:
                throw new FormatException();
        }
    }
    
    /// <summary>
    /// Maps the WMI StartMode text. Besides "Auto", two further resource strings also map to
    /// Automatic. Any other value, such as an unlisted mode, throws and causes that service to be
    /// skipped by the per-service catch in GetWmiServices.
    /// </summary>
    private static ServiceStartMode getServiceStartMode(string str)
    {
        switch (str)
        {
            case "Auto":
                return ServiceStartMode.Automatic;
            case "Disabled":
                return ServiceStartMode.Disabled;
            case "Manual":
                return ServiceStartMode.Manual;
            default:
                if (str == StringResources.Lookup(1478157774) || str == StringResources.Lookup(1478157757))
                    return ServiceStartMode.Automatic;
                throw new FormatException(StringResources.Lookup(1478157750));
        }
    }

    #endregion

    /// <summary>
    /// Returns the monitored services on one server that are neither running nor start-pending. On
    /// any connection or query failure it returns an empty collection and records a diagnosis in
    /// lstServersError instead.
    /// </summary>
    private EntryCollection GetWmiServices(ServerSettings srv)
    {
        EntryCollection mService = new EntryCollection();
        try
        {
            ConnectionOptions oConn = new ConnectionOptions();

            // Builds a path such as \\srv1\ROOT\CIMV2 for ServerName "srv1". An empty ServerName
            // uses a resource string as the host part.
            string strMachinePath = @"\\";

            if (srv.ServerName != String.Empty)
                strMachinePath = strMachinePath + srv.ServerName;
            else
                strMachinePath = strMachinePath + StringResources.Lookup(1478157699);

            strMachinePath = strMachinePath + @"\ROOT\CIMV2";

            ManagementScope oMachine = new ManagementScope(strMachinePath, oConn);
            ObjectQuery oQuery = new ObjectQuery("select * from Win32_Service");

            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMachine, oQuery);
            ManagementObjectCollection oReturnCollection = oSearcher.Get();

            bool bFlag;

            foreach (ManagementObject oReturn in oReturnCollection)
            {
                // Each service has its own try, so one malformed record or unmapped state only
                // drops that service, not the whole server.
                try
                {
                    string strName = oReturn["Name"].ToString();
                    string strDisplayName = oReturn["DisplayName"].ToString();
                    string strStartMode = oReturn["StartMode"].ToString();
                    string strState = oReturn["State"].ToString();
                    ServiceControllerStatus status = GetServiceControllerStatus(strState);

                    ServiceStartMode startmode = getServiceStartMode(strStartMode);


                    #region Alerting

                    // A service is kept only when three tests pass in turn. First, it must not be
                    // excluded, and exclusion is only consulted when bUseOmitServices is set.
                    // Second, it must be explicitly listed, or CheckAutoServices must be on and it
                    // must start automatically. Third, it must not be Running or StartPending.
                    // Example: an Automatic, Stopped, unexcluded service on a CheckAutoServices
                    // server is added, while a Manual unlisted one is skipped.
                    bFlag = taskInfo.bUseOmitServices && AppStartup.IsServiceExcluded(srv.ServerName, strName);
                    if(!bFlag)
                    {
                        // The listed-service check compares against the lowercased WMI name with
                        // List.Contains, which is case-sensitive, so list entries match only when
                        // written in lowercase.
                        bFlag = !srv.Services.Contains(strName.ToLower()) && (!srv.CheckAutoServices || startmode != ServiceStartMode.Automatic);
                        if(!bFlag)
                        {
                            bFlag = status == ServiceControllerStatus.Running || status == ServiceControllerStatus.StartPending;
                            if(!bFlag)
                                mService.Add(new ServiceInfo(srv.ServerName, strDisplayName, strName, status, startmode));
                        }
                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    Trace.TraceError("Failed on computer {0} - {1}", srv.ServerName, ex.Message);
                }
            }
            oReturnCollection.Dispose();
            oSearcher.Dispose();
        }
        catch (Exception ex)
        {
            // ServerName may carry extra comma-separated parts, and only the first is used as the
            // host for the probes, e.g. "srv1,x" gives "srv1".
            string server = srv.ServerName.Split(new char[] { ',' })[0];

            String networkAccess = Resources2.GetResourceText013() + StringResources.Lookup(1478157517) + server + StringResources.Lookup(1478157508);

            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                // Port 135 is the RPC endpoint mapper used by remote WMI. A successful TCP connect
                // means the host answers and the port is open, so the failure lies elsewhere.
                socket.Connect(server, 135);
                socket.Close();
                networkAccess = networkAccess + StringResources.Lookup(1478157503) + Resources2.GetResourceText010();
            }
            catch{
                socket.Close();
                // When the port cannot be reached, an ICMP ping tells a live host with the port
                // closed apart from a host that does not answer. A ping exception appends its
                // inner message if it has one.
                Ping ping = new Ping();
                try
                {

                    if (ping.Send(server).Status == IPStatus.Success)
                        networkAccess = networkAccess + StringResources.Lookup(1478157503) + Resources2.GetResourceText011();
                    else
                        networkAccess = networkAccess + StringResources.Lookup(1478157503) + Resources2.GetResourceText018();
                }
                catch (Exception err)
                {
                    networkAccess = networkAccess + StringResources.Lookup(1478157503) + (err.InnerException != null ? err.InnerException.Message : err.Message);
                }
                ping.Dispose();
            }

            // Locked because parallel CheckServer threads may add failures at the same time.
            lock (lstServersError)
                lstServersError.Add(new NameValuePair(srv.ServerName, networkAccess));


            Trace.TraceError(networkAccess + StringResources.Lookup(1478157495) + ex.Message);
        }
        return mService;
    }

    /// <summary>
    /// Merges the task's flags, the server list and the included-services map into one
    /// ServerSettings per server. A key in the map that is missing from allServerList still becomes
    /// a checked server. Warnings receive the names cut by the non-full-version limit.
    /// </summary>
    private static List<ServerSettings> MakeListServerSettings(CTaskInfo task, List<string> allServerList, Dictionary<string, List<string>> dictServiceList, out List<string> lstWarningMessage)
    {
        Dictionary<string, ServerSettings> MonitoringListService = new Dictionary<string, ServerSettings>();

        List<ServerSettings> listMonitoringServer = new List<ServerSettings>();

        lstWarningMessage = new List<string>();

        if (task.bCheckAutoSrervices)
        {
            // Every listed server gets auto-service checking with an empty explicit list. A
            // duplicate name in allServerList makes Dictionary.Add throw here.
            foreach (string server in allServerList)
            {
                MonitoringListService.Add(server, new ServerSettings(server, true, new List<string>()));
            }
        }

        if (AppStartup.IsFullVersion && task.bUseIncludeServices)
        {

            // Services under "globalhosts" are added to every server in allServerList, creating
            // entries with auto-checking off where needed. They are appended without a duplicate
            // check.
            if (dictServiceList.ContainsKey("globalhosts"))
            {
                foreach (string ServiceName in dictServiceList["globalhosts"])
                {
                    foreach (string ServerName in allServerList)
                    {
                        if (!MonitoringListService.ContainsKey(ServerName))
                            MonitoringListService.Add(ServerName, new ServerSettings(ServerName, false, new List<string>()));
                        MonitoringListService[ServerName].Services.Add(ServiceName);
                    }
                }
            }

            foreach (KeyValuePair<string, List<string>> el in dictServiceList)
            {
                if (el.Key != "globalhosts")
                {
                    // Per-server services are merged without duplicates into an existing entry. A
                    // server seen for the first time stores the caller's list object itself.
                    if (MonitoringListService.ContainsKey(el.Key))      // just add list of services to machine
                    {
                        foreach (String service in el.Value)
                        {
                            if (!MonitoringListService[el.Key].Services.Contains(service))
                                MonitoringListService[el.Key].Services.Add(service);
                        }
                    }
                    else                                        // new machine that have no set flags
                    {
                        MonitoringListService.Add(el.Key, new ServerSettings(el.Key, false, el.Value));
                    }
                }
            }
        }


        // Outside the full version, only the first ten entries in the dictionary's enumeration
        // order are kept. For example, with twelve servers, ten are checked and two names land in
        // lstWarningMessage.
        foreach (KeyValuePair<string, ServerSettings> el in MonitoringListService)
        {
            if (AppStartup.IsFullVersion || listMonitoringServer.Count < 10)
                listMonitoringServer.Add(el.Value);
            else
                lstWarningMessage.Add(el.Key);
        }
        return listMonitoringServer;
    }

    /// <summary>
    /// Takes object so it can serve as a thread start routine. Anything other than exactly
    /// ServerSettings is ignored.
    /// </summary>
    internal void CheckServer(object objServerSettings)
    {
        if (objServerSettings.GetType() == typeof(ServerSettings))
        {
            ServerSettings el = (ServerSettings)objServerSettings;

            EntryCollection tmpManagedServicesList = GetWmiServices(el);

            Trace.TraceInformation("Received {1} services from {0}", el.ServerName, tmpManagedServicesList.Count);

            // Only servers with at least one reported service get a key. Add throws if that server
            // name is already a key in dMonitoredService.
            if (tmpManagedServicesList.Count > 0)
                lock (dMonitoredService)
                    dMonitoredService.Add(el.ServerName, tmpManagedServicesList);
        }
    }

    public void RunChecks()
    {
        try
        {
            List<Thread> lstThread;
            
            // Also replaces UncheckedServers through the out parameter.
            lstCheckServers = MakeListServerSettings(taskInfo, taskInfo.ServerList, AppStartup.IncludedServices, out UncheckedServers);
            

			if (ParallelMode)
			{
				// One thread is started per server, with no cap on how many run at once.
				lstThread = new List<Thread>();
				foreach (ServerSettings server in lstCheckServers)
				{
					Trace.TraceInformation(StringResources.Lookup(1478158179));
					Trace.TraceInformation(StringResources.Lookup(1478158143) + server.ServerName + StringResources.Lookup(1478158122) + DateTime.Now.ToLongTimeString());
					Thread thread = new Thread(CheckServer);
					lstThread.Add(thread);
					thread.Start(server);
				}

				// Polls each thread in turn every 50 ms until it ends, so the loop returns only
				// after all threads have finished.
				for (int i = 0; i < lstThread.Count; i++)
				{
					do Thread.Sleep(50); while (lstThread[i].IsAlive);
				}
				Trace.TraceInformation(StringResources.Lookup(1478158111) + DateTime.Now.ToLongTimeString());
			}
			else
			{
				foreach (ServerSettings server in lstCheckServers)
				{
					Trace.TraceInformation(StringResources.Lookup(1478158179));
					Trace.TraceInformation(StringResources.Lookup(1478158143) + server.ServerName + StringResources.Lookup(1478158122) + DateTime.Now.ToLongTimeString());
					// Sequential mode checks servers one at a time on the calling thread.
					CheckServer(server);
					Trace.TraceInformation(StringResources.Lookup(1478158091) + DateTime.Now.ToLongTimeString());
				}
			}


        }
        catch (Exception ex)
        {
            Trace.TraceInformation(StringResources.Lookup(1478158319) + ex.ToString());
            throw;
        }
    }

    /// <summary>
    /// Returns true at the first reported service whose server is missing from actualStates or
    /// whose ServiceName is absent from that server's list. Example: if srv1 reports spooler and
    /// w32time but actualStates holds only srv1:[spooler], the result is true because of w32time.
    /// </summary>
    internal bool HasNewStoppedServices(Dictionary<string, List<string>> actualStates)
    {

        foreach (KeyValuePair<string, EntryCollection> el in dMonitoredService)
        {
            foreach (ServiceInfo curr in el.Value)
            {
                if (!actualStates.ContainsKey(el.Key) || !actualStates[el.Key].Contains(curr.ServiceName))
                {
                    Trace.TraceInformation(StringResources.Lookup(1478158285), el.Key, curr.ServiceName);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first failed server whose name is absent from actualServerList, compared
    /// case-sensitively by List.Contains.
    /// </summary>
    internal bool HasNewUnreachableComputers(List<string> actualServerList)
    {
        foreach (NameValuePair el in lstServersError)
        {
            if (!actualServerList.Contains(el.Name))
            {
				Trace.TraceInformation(StringResources.Lookup(1478158224), el.Name);
                return true;
            }
        }
        return false;
    }

    internal void ApplyRemediation()
    {
        // Every currently reported service is seeded with an empty log, so it appears in the
        // results even when no action runs. This is also the case outside the full version.
        dStatusLogReport.Clear();

        foreach (KeyValuePair<string, EntryCollection> el in GetStoppedServices())
        {
            foreach (ServiceInfo service in el.Value)
                dStatusLogReport.Add(service, new BoolDictionary());
        }

        if (AppStartup.IsFullVersion)
        {
            Trace.TraceInformation(StringResources.Lookup(1478157920));
            // User programs and reboots run first, against the full stopped list. Starting
            // services runs last because it removes services from dMonitoredService as they come
            // up.
            if (taskInfo.bUserProgram)
                RunUserPrograms();
            if (taskInfo.bRebootComp)
                RebootComputers();
            if (taskInfo.bStartService)
                StartAllMonitoredServices();
        }
    }

    /// <summary>
    /// Issues start requests, waits a fixed 30 seconds once if any request went out, and then
    /// checks each of those services.
    /// </summary>
    private void StartAllMonitoredServices()
    {
        EntryCollection stoppedServicesList = StartWmiStoppedServices();
        if (stoppedServicesList.Count > 0)
            Thread.Sleep(30000);
        RestartWmiStoppedServices(stoppedServicesList);
    }

    /// <summary>
    /// For each service that was sent a start request, it waits while the service is StartPending,
    /// up to 30 polls at one-second intervals. It then logs Running as success and removes the
    /// service from the stopped list. Stopped and every other state are logged as failures with
    /// different texts.
    /// </summary>
    private void RestartWmiStoppedServices(EntryCollection stoppedServicesList)
    {
        foreach (ServiceInfo service in stoppedServicesList)
        {
            string strServerName = service.ComputerName;

            // A ComputerName equal to the resource string is mapped to ".", which
            // ServiceController takes as the local machine.
            if (service.ComputerName.Equals(StringResources.Lookup(1478157888), StringComparison.InvariantCultureIgnoreCase))
                strServerName = ".";

            ServiceController sc = new ServiceController(service.DisplayName, strServerName);
            int inCount = 0;
            while (sc.Status == ServiceControllerStatus.StartPending && inCount < 30)
            {
                inCount++;
                System.Threading.Thread.Sleep(1000);
                sc.Refresh();
            }
            if (!dStatusLogReport.ContainsKey(service))
                dStatusLogReport.Add(service, new BoolDictionary());
            if (sc.Status == ServiceControllerStatus.Running)
            {
                dStatusLogReport[service].Add(Resources2.GetResourceText053(), true);
                RemoveService(service.ComputerName, service.ServiceName);
            }
            else
                if (sc.Status == ServiceControllerStatus.Stopped)
                {

                    string error = Resources2.GetResourceText034() + Resources2.GetResourceText033();
                    dStatusLogReport[service].Add(error, false);
                }
                else
                {
                    string error = Resources2.GetResourceText034() + Resources2.GetResourceText036();
                    dStatusLogReport[service].Add(error, false);
                }
        }


    }


    /// <summary>
    /// Returns true only when a Start request was issued without an exception. It returns false
    /// with an empty sMessage when the service is already running, and false with sMessage set when
    /// starting failed. Callers tell the two false cases apart by sMessage.
    /// </summary>
    private static bool IsServiceStarted(string machineName, ServiceInfo el, out string sMessage)
    {
        sMessage = String.Empty;
        string serverName = machineName;

        if (machineName.Equals(StringResources.Lookup(1478157888), StringComparison.InvariantCultureIgnoreCase))
            serverName = ".";

		ServiceController objController = new ServiceController(el.DisplayName, serverName);
		try
		{
			if (objController.Status == ServiceControllerStatus.Running)
			{
				return false;
			}
			Trace.TraceInformation(StringResources.Lookup(1478157856) + el.ServiceName + StringResources.Lookup(1478157832));
			objController.Start();
		}
		catch (Exception ex)
		{
			sMessage = ex.InnerException.Message;
			String error = StringResources.Lookup(1478157826) + el.ServiceName + StringResources.Lookup(1478158067) + ex.InnerException.Message;
			Trace.TraceError(error);
			return false;
		}
        return true;

    }

    /// <summary>
    /// Sends a start to every reported service. Services already running are dropped from the
    /// stopped list. Services that fail to start get a failure entry, and services that were sent a
    /// request are returned for the follow-up check.
    /// </summary>
    private EntryCollection StartWmiStoppedServices()
    {
        EntryCollection lstStartedService = new EntryCollection();
        foreach (KeyValuePair<string, EntryCollection> allServers in dMonitoredService)
        {
            foreach (ServiceInfo el in allServers.Value)
            {
                string sMessage;

                if (IsServiceStarted(allServers.Key, el, out sMessage))
                    lstStartedService.Add(el);
                else
                    if (string.IsNullOrEmpty(sMessage))
                    {
                        RemoveService(el.ComputerName, el.ServiceName);
                    }
                    else
                    {
                        string sLogEntry = Resources2.GetResourceText034() + sMessage;
                        if (!dStatusLogReport.ContainsKey(el))
                            dStatusLogReport.Add(el, new BoolDictionary());
                        dStatusLogReport[el].Add(sLogEntry, false);
                    }
            }
        }
        return lstStartedService;
    }

    /// <summary>
    /// Builds one log per machine and attaches it to each of that machine's services. A service
    /// without an entry receives this same instance, so those services share one log object.
    /// Machines in NoRebootComputers (matched on the lowercased key, full version only) are skipped
    /// with a trace and contribute an empty log.
    /// </summary>
    public void RebootComputers()
    {
        foreach (KeyValuePair<string, EntryCollection> el in dMonitoredService)
        {
            BoolDictionary machineLog = new BoolDictionary();
            if (AppStartup.IsFullVersion && AppStartup.NoRebootComputers.Contains(el.Key.ToLower()))
            {
                Trace.TraceInformation(StringResources.Lookup(1478158028) + el.Key + StringResources.Lookup(1478158018));
            }
            else
            {
                string error = string.Empty;
                if (RebootComputer(el.Key, out error))
                {
                    machineLog.Add(string.Format(Resources2.GetResourceText052(), el.Key), true);
                    Trace.TraceInformation(StringResources.Lookup(1478158028) + el.Key + StringResources.Lookup(1478157969));
                }
                else
                {
                    machineLog.Add(string.Format(Resources2.GetResourceText028(), el.Key) + error, false);
                    Trace.TraceError(StringResources.Lookup(1478158028) + el.Key + StringResources.Lookup(1478156666), error);
                }
            }

            foreach (ServiceInfo service in el.Value)
            {
                if (!dStatusLogReport.ContainsKey(service))
                    dStatusLogReport.Add(service, machineLog);
                else
                    dStatusLogReport[service].MergeFrom(machineLog);
            }
        }
    }

    private static bool RebootComputer(string machineName, out string error)
    {
        try
        {
            error = string.Empty;
            // The target is treated as local when it matches this machine's name, ".", or the
            // resource string, and is then addressed as ".".
            bool isLocal = machineName.Equals(Environment.MachineName.ToLower(), StringComparison.InvariantCultureIgnoreCase) || machineName == ".";
            isLocal = isLocal || machineName.Equals(StringResources.Lookup(1478157888), StringComparison.InvariantCultureIgnoreCase);
            // Local reboots get a 60-second timeout and remote ones 10 seconds. The value goes
            // into the command arguments below.
            int timeout = isLocal ? 60 : 10;
            Trace.TraceInformation(StringResources.Lookup(1478156623) + machineName + StringResources.Lookup(1478157832));
            string target = isLocal ? "." : machineName;
            // Only letters, digits, dot, underscore, colon and hyphen are accepted. "srv-01.corp"
            // passes, while "srv 01" or "a&b" fail with an error and no process is started.
            if (!Regex.IsMatch(target, @"^[A-Za-z0-9._:\-]+$"))
            {
                error = Resources2.GetResourceText028() + "invalid computer name";
                return false;
            }
            Process process = Process.Start(StringResources.Lookup(1478156593), string.Concat(StringResources.Lookup(1478156578), timeout, StringResources.Lookup(1478156557), target));
            // A local reboot returns at once without waiting for the process, since this machine
            // is going down. A remote reboot waits and treats exit code 0 as success, otherwise
            // the code is formatted into the error.
            if (isLocal)
                return true;
            process.WaitForExit();
            bool result = process.ExitCode == 0;
            if (!result)
                error = Resources2.GetResourceText028() + string.Format(Resources2.GetResourceText038(), process.ExitCode.ToString());
            return result;
        }
        catch (Exception ex)
        {
            error = Resources2.GetResourceText028() + ex.Message;
            Trace.TraceWarning(StringResources.Lookup(1478156544), machineName, ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Starts the configured program once per reported service without waiting for it, so success
    /// means only that it launched. Placeholder tokens in the parameters are replaced with the
    /// server key, display name, date, time and service name, each wrapped in the resource quote
    /// string.
    /// </summary>
    public void RunUserPrograms()
    {
        foreach (KeyValuePair<string, EntryCollection> el in dMonitoredService)
        {
            foreach (ServiceInfo service in el.Value)
            {
                Trace.TraceInformation(StringResources.Lookup(1478156753));
                Process process = new Process();
                string program = taskInfo.strUserProgram;
                string parameters = taskInfo.strUserParameters;
                string quote = StringResources.Lookup(1478156707);
                // Double quotes are stripped from the inserted names so a value cannot end the
                // quoting early. The date and time values are inserted as formatted.
                parameters = parameters.Replace(StringResources.Lookup(1478156726), quote + RemoveQuotes(el.Key) + quote);
                parameters = parameters.Replace(StringResources.Lookup(1478156699), quote + RemoveQuotes(service.DisplayName) + quote);
                parameters = parameters.Replace(StringResources.Lookup(1478156679), quote + DateTime.Today.ToShortDateString() + quote);
                parameters = parameters.Replace(StringResources.Lookup(1478156403), quote + DateTime.Now.ToShortTimeString() + quote);
                parameters = parameters.Replace(StringResources.Lookup(1478156383), quote + RemoveQuotes(service.ServiceName) + quote);
                ProcessStartInfo startInfo = new ProcessStartInfo(program, parameters);
                BoolDictionary programLog = new BoolDictionary();
                try
                {
                    process.StartInfo = startInfo;
                    process.Start();
                    programLog.Add(Resources2.GetResourceText051(), true);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(StringResources.Lookup(1478156352) + ex.Message);
                    programLog.Add(Resources2.GetResourceText026() + ex.Message, false);
                }
                // Dispose releases only this process handle; the started program keeps running.
                process.Dispose();
                // The program's outcome is added to an existing log or becomes a new one.
                if (!dStatusLogReport.ContainsKey(service))
                    dStatusLogReport.Add(service, programLog);
                else
                    dStatusLogReport[service].MergeFrom(programLog);
            }
        }
    }

    private static string RemoveQuotes(string value)
    {
        // A null value is returned as null rather than throwing.
        return value == null ? value : value.Replace("\"", string.Empty);
    }

    /// <summary>
    /// The server key is matched exactly, while the service name is lowercased before the
    /// FindByName lookup. A server with no key is ignored.
    /// </summary>
    public void RemoveService(string serverName, string service)
    {
        service = service.ToLower();
        if (dMonitoredService.ContainsKey(serverName))
        {
            ServiceInfo delService = dMonitoredService[serverName].FindByName(service);
            dMonitoredService[serverName].Remove(delService);
        }
    }

    /// <summary>
    /// Removes services the caller no longer wants reported: first those listed per server, then
    /// those under "globalhosts" from every server, then any server left with no services.
    /// </summary>
    internal void PruneServices(Dictionary<string, List<string>> dictToDelete)
    {
       
        Trace.TraceInformation(StringResources.Lookup(1478156323));

        foreach (KeyValuePair<string, EntryCollection> dEl in dMonitoredService)
        {
            // A server that is literally keyed "globalhosts" is not handled here, because that key
            // is reserved for the all-servers list handled below.
            if (dictToDelete.ContainsKey(dEl.Key) && dEl.Key != "globalhosts")
            {
                foreach (String curr in dictToDelete[dEl.Key])
                {
                    ServiceInfo delService = dEl.Value.FindByName(curr);
                    if (delService != null)
                    {
                        Trace.TraceInformation(StringResources.Lookup(1478156292), delService.ServiceName, delService.ComputerName);
                        dEl.Value.Remove(delService);
                    }
                }
            }
        }

        if (dictToDelete.ContainsKey("globalhosts"))
        {
            foreach (String inclElem in dictToDelete["globalhosts"])
            {
                foreach (KeyValuePair<string, EntryCollection> dEl in dMonitoredService)
                {
                    ServiceInfo delService = dEl.Value.FindByName(inclElem);
                    dEl.Value.Remove(delService);
                }
            }
        }

        // Empty servers are collected first and removed afterwards, because a Dictionary cannot be
        // modified while it is being enumerated.
        List<String> machines = new List<string>();
        foreach (KeyValuePair<string, EntryCollection> machine in dMonitoredService)
        {
            if (machine.Value.Count == 0)
                machines.Add(machine.Key);
        }

        foreach (String machine in machines)
            dMonitoredService.Remove(machine);
    }
}
