/*
 * Serves as the entry point of a Windows Forms program that either opens a scheduling settings
 * window or runs a monitoring pass, and it owns the configuration and data files both modes share.
 * Main sets up tracing, thread pool limits and the data folder, checks the license, makes sure one
 * config file exists, loads all config into the static collections and fills the About box before
 * choosing a mode. The static collections are public shared state, replaced by the Load methods
 * and written back by the Save methods. GetDataFolder returns an empty string until
 * InitializeEnvironment has run, so every file method depends on that call order.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Threading;
using NetWrixLib;


using System.Windows.Forms;
using System.Security.Permissions;
using System.Diagnostics;
using Microsoft.Win32;
using System.ServiceProcess;

using ServicesMonitor;
using NetWrixLib.TaskScheduler;

internal static class AppStartup
{
    /// <summary>
    /// Holds one looked-up string and is passed to LicenseHelper as its parameter array.
    /// </summary>
    static string[] sParameters;
	public static LicenseType LicenseKind;

	/// <summary>
	/// Set in Main from AD_Utils. It gates the license check, picks the About product code suffix
	/// and is required by HasCustomTrigger.
	/// </summary>
	public static bool IsFullVersion;

	public static bool IsInitialized;

	public static LicenseHelper LicenseInfo;

	static string strProgramDataPath;

	/// <summary>
	/// Created by the static constructor, filled from the scheduled task's command line in
	/// interactive mode, and handed to the settings form.
	/// </summary>
	public static CTaskInfo TaskInfo;
 

	/// <summary>
	/// Stays null until the monitoring branch of Main loads it. The static constructor does not
	/// create it.
	/// </summary>
	public static List<string> UnreachableComputers;

	/// <summary>
	/// Stays null until the monitoring branch of Main loads it from the stopped-services data file.
	/// </summary>
	public static Dictionary<string, List<string>> StoppedServices;
	/// <summary>
	/// This and the two dictionaries below are replaced with new objects by LoadAllConfig. The
	/// empty instances from the static constructor only matter if something reads them before that
	/// call.
	/// </summary>
	public static List<string> NoRebootComputers;
	public static Dictionary<string, List<string>> ExcludedServices;
    public static Dictionary<string, List<string>> IncludedServices;

    static AppStartup()
    {
        sParameters = new string[] {StringResources.Lookup(1478158804)};
        LicenseKind = default(LicenseType);
        IsFullVersion = false;
        IsInitialized = false;
        strProgramDataPath = string.Empty;
        TaskInfo = new CTaskInfo(true);
        NoRebootComputers = new List<string>();
        ExcludedServices = new Dictionary<string, List<string>>();
        IncludedServices = new Dictionary<string, List<string>>();
    }

    public static bool GetIsInitialized()
    {
        return IsInitialized;
    }
    public static void SetIsInitialized(bool isInitialized)
    {
        IsInitialized = isInitialized;
    }

    public static string GetDataFolder()
    {
        return strProgramDataPath;
    }

	/// <summary>
	/// Must run before any file access, because it is the only place the data folder path is
	/// assigned.
	/// </summary>
	static void InitializeEnvironment()
	{
		// Adds log listener to all traces
		TraceHelper.InitTracing();

		System.Diagnostics.Trace.TraceInformation("Starting workstation");
		System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478156443));
		// Adding source name to all events
		CEventLog.SetSourceId(StringResources.Lookup(1478156422));
		
		// Caps the pool at 10 worker and 10 I/O threads and keeps at least 5 of each ready. These
		// calls return false instead of throwing when the runtime rejects the values, and the
		// results are not checked.
		ThreadPool.SetMaxThreads(10, 10);
		ThreadPool.SetMinThreads(5, 5);

		// ProgramData location
		string commonAppData= Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
		strProgramDataPath = Path.Combine(commonAppData , StringResources.Lookup(1478157159));
		string oldPath= Path.Combine(commonAppData , StringResources.Lookup(1478157124));
		// The condition reduces to "old folder exists and new folder does not", so existing data
		// is moved only once. A failed move is swallowed, and Main then creates an empty new
		// folder.
		if ((!Directory.Exists(oldPath) ||  Directory.Exists(GetDataFolder())) == false)
			try
			{
				Directory.Move(oldPath, GetDataFolder());
			}
			catch
			{}

	}


    /// <summary>
    /// Windows Forms needs a single-threaded apartment for the settings window and message boxes.
    /// </summary>
    [STAThread]
	static void Main(string[] parameters)
	{
        // True selects the monitoring run and false the settings window. Declared outside the try
        // block so the catch can report which mode failed.
        bool main = false;
        try
        {
            // Initializes systemwide things like TraceListener, MaxThreads, etc.
            InitializeEnvironment();

            CScheduledTaskMaster.SetJobName(StringResources.Lookup(1478156422));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With no arguments this is false and the settings window opens. A first argument
            // starting with "alwaysontop" is also false, but the window is made topmost. Any other
            // first argument gives true and starts a monitoring run.
            main = parameters.Length > 0 && !parameters[0].StartsWith("alwaysontop");
            IsFullVersion = AD_Utils.IsFullVersion(StringResources.Lookup(1478157080));
            LicenseInfo = new LicenseHelper(StringResources.Lookup(1478157080), StringResources.Lookup(1478156422), sParameters, main, IsFullVersion);
            
            System.Diagnostics.Trace.TraceInformation("Checking license for NSM");
            // Check license and exit if invalid
            if (IsFullVersion)
            {
                // On a failed license the program exits silently when a GUI was shown or the
                // license is not an evaluation. Only a failed evaluation check without GUI sends a
                // failure notice through MonitorRunner before exiting.
                if (!LicenseInfo.CheckLicense())
                {
                    if (LicenseInfo.bShowGUI || !LicenseInfo.IsEval())
                        return;

                    new MonitorRunner().SendFailureNotice(parameters);
                    return;
                }
            }

			// Has no effect when the folder already exists, so it is safe on every start.
			System.IO.Directory.CreateDirectory(GetDataFolder());
			string[] fileHead = { StringResources.Lookup(1478157272), StringResources.Lookup(1478157242), StringResources.Lookup(1478157200) };

			// Header lines are written only when the file is absent. The same file name is loaded
			// by LoadAllConfig as ExcludedServices and overwritten by saveConfigDictionary when
			// config is saved.
			if (!System.IO.File.Exists(Path.Combine(GetDataFolder(), StringResources.Lookup(1478156912))))
			{
				// Close releases the handle from File.Create so WriteAllLines can open the file.
				System.IO.File.Create(Path.Combine(GetDataFolder(), StringResources.Lookup(1478156912))).Close();
				System.IO.File.WriteAllLines(Path.Combine(GetDataFolder(), StringResources.Lookup(1478156912)), fileHead);
			}

			LoadAllConfig();

			System.Diagnostics.Trace.TraceInformation("Started from scheduler:{0}", main);

            ConfigureAbout();

			
			if (!main)
			{
				// Launched by the user
				System.Diagnostics.Trace.TraceInformation("Read parameters");
				// Loads the command line stored in the scheduled task into TaskInfo so the form
				// shows the current settings, then records whether the task is enabled.
				ProfileArguments.TryParseCommandLine(CScheduledTaskMaster.GetCmdLineParameters(), ref TaskInfo);
				TaskInfo.bTaskScheduled = (!CScheduledTaskMaster.Disabled);

				
				System.Diagnostics.Trace.TraceInformation("Check command line arguments:");
                // If there are parameters
				if (parameters.Length > 0  && parameters[0].StartsWith("alwaysontop"))
				{
					TaskInfo.bTopmost = true;
				}

				System.Diagnostics.Trace.TraceInformation("Starting netwrixMainForm");
				Application.Run(new SchedulerSettingsForm(TaskInfo));
			}
			else
			{
				// Monitoring mode, reached when the program is started with a first argument other
				// than the topmost flag.
				MonitorRunner runner = new MonitorRunner();

				// Always convert to lower case.
				foreach (string key in IncludedServices.Keys)
				{
					// Lowercases the service names in place in the shared dictionary. The computer
					// keys keep the case they were read with.
					for (int i = 0; i < IncludedServices[key].Count; ++i)
					{
						IncludedServices[key][i] = IncludedServices[key][i].ToLower();
					}
				}
				// Loads the results written by earlier SaveUnreachableComputers and
				// SaveStoppedServices calls before the runner starts.
				UnreachableComputers = LoadUnreachableComputers();
				StoppedServices = LoadStoppedServices();

                runner.Run(parameters);
			}
        }
		// Pass unhandled exceptions to the user
        catch (Exception ex)
        {
            // Any exception from either mode ends up here. The mode flag is passed so the handler
            // knows whether a user or the scheduler started the run.
            TraceHelper.HandleError(null, main, ex);
        }

	}


    // Generate and assign the licensed about box info.
    public static void ConfigureAbout()
    {
		// Set About Info
        About.SetProductInfoByAssembly();
        // Fixed defaults are assigned first, then SetProductTypeAndStatus receives LicenseInfo.
        // LicenseInfo must already exist, so this only works after the license step in Main.
        About.licenseProductType = default(ProductType);
        About.licenseProductStatus = (ProductStatus)2;
        About.licenseExpired = DateTime.MaxValue;
        About.iconImage = Resources2.GetIcon().ToBitmap();

        About.SetProductTypeAndStatus(LicenseInfo);
        System.Diagnostics.Trace.TraceInformation("Setting URLs for About box");
        About.SetUrlsDefault(StringResources.Lookup(1478156985));

        // The product code is a base string plus one of two suffixes, chosen by IsFullVersion.
        About.productCode = StringResources.Lookup(1478156985) + (IsFullVersion ? StringResources.Lookup(1478156964) : StringResources.Lookup(1478156979));

        About.SetTechSupportDefault();

        About.bShowUpdSettingsBtn = true;

        About.SetCheckLicenseInfo(LicenseInfo);

        System.Diagnostics.Trace.TraceInformation("Finished setting About Info");
    }

    // Checks if the task is scheduled and has a trigger that repeats through the whole day.
    internal static bool HasCustomTrigger()
    {
		// Returns false unless this is the full version, the task exists and the task reports as
		// scheduled.
		if (!(IsFullVersion && CScheduledTaskMaster.IsCreated) || !CScheduledTaskMaster.GetTaskSheduledStatus())
			return false;

		foreach (Trigger trigger in CScheduledTaskMaster.GetTaskTriggersList())
		{
			StartableTrigger startable = (StartableTrigger)trigger;
			// Matches a trigger whose repetition spans the day less one interval. For example, an
			// interval of 60 with a duration of 1380 gives 1380 == 1440 - 60, so it returns true.
			if (startable.DurationMinutes == 1440 - startable.IntervalMinutes)
				return true;
		}
		return false;
    }

    /// <summary>
    /// Reads one value from a product subkey under HKLM, trying the first path and then the second.
    /// A missing key or value gives null, the dereference throws, and that moves on to the next
    /// attempt. When both attempts fail, defaultValue is returned.
    /// </summary>
    static string GetValue(string product, string name, string defaultValue)
    {
        string value = null;
        try
        {
            System.Diagnostics.Trace.TraceInformation("Getting [{0}]...", name);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StringResources.Lookup(1478159702) + product, false))
                value = key.GetValue(name).ToString();
        }
        catch (Exception ex)
        {

            System.Diagnostics.Trace.TraceWarning("SoftwareNetwrixNsm: " + ex.Message);
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StringResources.Lookup(1478159621) + product, false))
					value = key.GetValue(name).ToString();
			}
			catch (Exception ey)
			{

				System.Diagnostics.Trace.TraceError("SoftwareNetwrixNsmWOW6432Node: " + ey.Message);
                System.Diagnostics.Trace.TraceError("Set default value for [{0}]...", defaultValue);
                value = defaultValue;
			}
        }
        return value;
    }

    /// <summary>
    /// Writes only under the first of the two paths GetValue reads. A missing key is skipped
    /// silently, and errors such as lacking write rights on HKLM are only traced.
    /// </summary>
    static void SetValue(string product, string name, string value)
    {
        try
        {
            System.Diagnostics.Trace.TraceInformation("Setting [{0}]...",name);
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StringResources.Lookup(1478159702) + product, true))
            if (key !=null)
                key.SetValue(name, value);
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError("SetValue: "+ ex.ToString());
        }
    }


    /// <summary>
    /// Compares the stored last-check time with the stored interval. For example, a last check at
    /// 08:00, an interval of 720 and now 20:00 gives exactly 12 hours, so it returns true. An
    /// unparsable time is replaced by now, which returns false for any positive interval. An
    /// unparsable interval is rewritten and 720 minutes is used.
    /// </summary>
    internal static bool IsCheckDue()
    {
        DateTime now = DateTime.Now;

        string value = GetValue(StringResources.Lookup(1478157080), StringResources.Lookup(1478159409), string.Empty);
        string maxValue = GetValue(StringResources.Lookup(1478157080), StringResources.Lookup(1478159386), string.Empty);
        System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478159613), value);

        DateTime lastReport;
        bool parsed = DateTime.TryParse(value ,out lastReport);

        if (!parsed)
        {
            lastReport = now;
            // The time is stored with the current culture's ToString, and DateTime.TryParse reads
            // it back with the same culture.
            SetValue(StringResources.Lookup(1478157080), StringResources.Lookup(1478159409), now.ToString());
            System.Diagnostics.Trace.TraceWarning(StringResources.Lookup(1478159576), value);
        }

        int intervalMinutes;
        parsed = int.TryParse(maxValue, out intervalMinutes);

        if (!parsed)
        {
            SetValue(StringResources.Lookup(1478157080), StringResources.Lookup(1478159386), StringResources.Lookup(1478159525));
            intervalMinutes = 720;
        }

        TimeSpan interval = new TimeSpan(0, intervalMinutes, 0);

        return now.Ticks - lastReport.Ticks >= interval.Ticks;
    }

    /// <summary>
    /// Updates the same registry value IsCheckDue reads, which resets its interval.
    /// </summary>
    internal static void RecordCheckTime()
    {

        SetValue(StringResources.Lookup(1478157080), StringResources.Lookup(1478159409), DateTime.Now.ToString());
    }
	/// <summary>
	/// Each line splits into a computer key and a service name. Lines with fewer than two tokens
	/// are skipped and any later tokens are ignored. A read error keeps the entries parsed so far.
	/// </summary>
	internal static Dictionary<string, List<string>> LoadStoppedServices()
	{
        string path = Path.Combine(GetDataFolder(), Resources2.GetResourceText004());
        Dictionary<string, List<string>> list = new Dictionary<string, List<string>>();
		// If the file does not exist, return an empty list.
		if (!File.Exists(path))
			return list;
		try
		{
			var ss = File.ReadAllLines(path);
            foreach (string line in ss)
			{
                // RemoveEmptyEntries stops repeated separator characters from producing empty
                // tokens, so a leading separator does not shift the fields.
                string[] td = line.Split(Resources2.GetResourceText107().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (td.Length < 2)
					continue;

				if (!list.ContainsKey(td[0]))
					list[td[0]] = new List<string>();
				list[td[0]].Add(td[1]);
			}
		}
		catch (Exception ex)
		{
			System.Diagnostics.Trace.TraceWarning("getScrettKeys:" + ex.Message);
		}
        System.Diagnostics.Trace.TraceInformation("getScrettKeys success");
		return list;
	}
    /// <summary>
    /// Keeps the first token of each non-empty line. A missing file or a read error gives an empty
    /// or partial list rather than an exception.
    /// </summary>
    internal static List<string> LoadUnreachableComputers()
    {
        List<string> list = new List<string>();
        
        string path = Path.Combine(GetDataFolder(), Resources2.GetResourceText005());
        // If the file does not exist, return an empty list.
        if (!File.Exists(path))
            return list;
        try
        {
            var ss = File.ReadAllLines(path);
            foreach (string line in ss)
            {
                
                string[] td = line.Split(Resources2.GetResourceText107().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (td.Length == 0)
                    continue;

                list.Add(td[0]);
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceInformation("GetRegistryNotificationsList:" + ex.Message);
        }
        System.Diagnostics.Trace.TraceInformation("GetMonitoredObjects success");
        return list;
    }


    /// <summary>
	/// Writes the given items to the data file.
    /// </summary>
    /// <param name="computers"></param>
	internal static void SaveUnreachableComputers(List<NameValuePair> computers)
	{
        string path = Path.Combine(GetDataFolder(), Resources2.GetResourceText005());
		string fileHead;
		string line;
       
		try
		{
            string directoryPath = System.IO.Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryPath))
                System.IO.Directory.CreateDirectory(directoryPath);

			fileHead = Resources2.GetResourceText107();
			using (StreamWriter file = new System.IO.StreamWriter(path))
			{
				foreach (NameValuePair computer in computers)
				{
					line = string.Format(StringResources.Lookup(1478160382), fileHead, computer.Name, System.DateTime.Now.Ticks, System.DateTime.Now);
					file.WriteLine(line);
				}
			}
			System.Diagnostics.Trace.TraceInformation("Set {0} for monitoring in the registry", computers.Count);
		}
		catch (Exception ex)
		{
            System.Diagnostics.Trace.TraceError("SetRegistryNotificationList:" + ex.Message);
		}
    }

	/// <summary>
	/// Writes the services of every group to the data file.
	/// </summary>
	/// <param name="services"></param>
	internal static void SaveStoppedServices(Dictionary<string, EntryCollection> services)
	{
		string path = Path.Combine(GetDataFolder(), Resources2.GetResourceText004());
		try
		{
			if (!Directory.Exists(GetDataFolder()))
				System.IO.Directory.CreateDirectory(GetDataFolder());
			string fileHead = Resources2.GetResourceText107();
			int count = 0;
			using (StreamWriter file = new StreamWriter(path))
			{
				foreach (KeyValuePair<string, EntryCollection> computer in services)
				{
					foreach (ServiceInfo service in computer.Value)
					{
						file.WriteLine(string.Format(StringResources.Lookup(1478160268), fileHead, computer.Key, service.ServiceName, System.DateTime.Now.Ticks, System.DateTime.Now));
						count++;
					}
				}
			}
			System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478159984), count);
		}
		catch (Exception ex)
		{
			System.Diagnostics.Trace.TraceError(StringResources.Lookup(1478159940), ex.Message);
		}
	}

    /// <summary>
    /// Writes the same three file names LoadAllConfig reads, so a save followed by a load
    /// round-trips the shared collections.
    /// </summary>
    public static void SaveAllConfig()
    {
		saveConfigDictionary(ExcludedServices, StringResources.Lookup(1478156912));
		saveConfigDictionary(IncludedServices, StringResources.Lookup(1478159890));
		saveListToTxt(NoRebootComputers, StringResources.Lookup(1478160117));
    }

    /// <summary>
    /// Overwrites the file with one entry per line. Errors are traced only, with no retry dialog.
    /// </summary>
    static void saveListToTxt(List<string> list, string fileName)
    {
        try
        {
            if (!Directory.Exists(GetDataFolder()))
                System.IO.Directory.CreateDirectory(GetDataFolder());
            File.WriteAllLines(Path.Combine(GetDataFolder(), fileName), list.ToArray());
            System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478160096));
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError(StringResources.Lookup(1478160071), ex.Message);
        }
    }

	/// <summary>
	/// Writes a dictionary to a file in the data folder.
	/// </summary>
    /// <param name="list"></param>
    /// <param name="fileName"></param>
    static void saveConfigDictionary(Dictionary<string, List<string>> list, string fileName)
    {
		try
        {
            using (var fl = new StreamWriter(Path.Combine(GetDataFolder(), fileName)))
            {
                foreach (string k in list.Keys)
                {
                    foreach (string v in list[k])
                    {
                        if (k == StringResources.Lookup(1478157469)) fl.WriteLine(v);
                        else fl.WriteLine(k + StringResources.Lookup(1478160017) + v);

                    }
                }
                fl.Flush();
                fl.Close();
            }
            System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478160009) + fileName + StringResources.Lookup(1478158717));
        }
		catch (Exception ex)
		{
			System.Diagnostics.Trace.TraceError(StringResources.Lookup(1478158707) + fileName + StringResources.Lookup(1478158324) + ex.Message);
			// Retry calls the method again with the same arguments and Cancel gives up, leaving
			// whatever the writer produced.
			if (MessageBox.Show(StringResources.Lookup(1478158707) + fileName + StringResources.Lookup(1478158676) + ex.Message, StringResources.Lookup(1478158663), MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
				saveConfigDictionary(list, fileName);
		}
    }


    /// <summary>
    /// Replaces all three shared collections. References taken earlier still point to the old
    /// objects.
    /// </summary>
    public static void LoadAllConfig()
    {
		ExcludedServices = LoadConfigDictionary(StringResources.Lookup(1478156912));
		IncludedServices = LoadConfigDictionary(StringResources.Lookup(1478159890));
        NoRebootComputers = getListFromTxt(StringResources.Lookup(1478160117));
    }
    /// <summary>
    /// A missing file gives an empty list. Lines starting with the comment prefix are dropped and
    /// the rest are kept as they are.
    /// </summary>
    static List<string> getListFromTxt(string fileName)
    {
        List<string> list1 = new List<string>();
        try
        {
            string path = Path.Combine(GetDataFolder(), fileName);

            if (File.Exists(path))
            {
                var lines = File.ReadAllLines( path);
                foreach (var line in lines)
                {
                    // Skip comments
                    if (!line.StartsWith(StringResources.Lookup(1478158651)))
                        list1.Add(line);
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError(StringResources.Lookup(1478158643), ex.Message);
        }
        return list1;
    }
	/// <summary>
	/// Reads a dictionary (key and value separated on each line) from a file.
	/// </summary>
    public static Dictionary<string, List<string>> LoadConfigDictionary(string fileName)
    {
        Dictionary<string, List<string>> list = new Dictionary<string, List<string>>();
        try
        {
            // Test if file exists.
            string path = Path.Combine(GetDataFolder(), fileName);
            if (!File.Exists(path))
                return list;

            // Passing true lets the reader detect the encoding from a byte order mark.
            using (StreamReader file = new StreamReader(path,true))
            {
				string line;
				string[] tokens;
				string key;
	            string value;
				// Do not add comments to the config
				while ((line = file.ReadLine()) != null)
				{
	                if (string.IsNullOrEmpty(line) || line[0] == '#') continue; // Skip comments #
	                // A count of 2 splits only at the first separator, so tokens has one or two
	                // entries and key is never left null. For example, "PC1" plus separator plus
	                // "svc" gives key PC1 and value svc, while a bare "svc" goes under the shared
	                // key.
	                tokens = line.Split(StringResources.Lookup(1478160017).ToCharArray(), 2);
					key = null; value = string.Empty;
	                if (tokens.Length == 1) {
	                    key = StringResources.Lookup(1478157469); value = tokens[0];
	                }
	                if (tokens.Length == 2) {
	                    key = tokens[0]; value = tokens[1];
	                }

	                // A line starting with the separator produces an empty key, which is filed
	                // under the shared key like a bare value.
	                if (key == string.Empty) key = StringResources.Lookup(1478157469);

	                if (!list.ContainsKey(key)) list.Add(key, new List<string>());
	                list[key].Add(value);
				}
            }
            System.Diagnostics.Trace.TraceInformation(StringResources.Lookup(1478160009) + fileName + StringResources.Lookup(1478158594));
        }
        catch (Exception ex){
            System.Diagnostics.Trace.TraceError(StringResources.Lookup(1478158835) + fileName + StringResources.Lookup(1478158324) + ex.Message);
			// Retry reloads from scratch by calling the method again. On Cancel, the entries read
			// before the error are returned.
			if (MessageBox.Show(StringResources.Lookup(1478158835) + fileName + StringResources.Lookup(1478158676) + ex.Message, StringResources.Lookup(1478158663), MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
				list = LoadConfigDictionary(fileName);
        }
        return list;
    }
    /// <summary>
    /// Entries under the shared key exclude a service on every computer, and per-computer entries
    /// exclude it on that computer only. Both checks use case-sensitive List.Contains.
    /// </summary>
    internal static bool IsServiceExcluded(string computer, string service)
    {
        if ((ExcludedServices.ContainsKey(StringResources.Lookup(1478157469))) && (ExcludedServices[StringResources.Lookup(1478157469)].Contains(service))) return true;
        if ((ExcludedServices.ContainsKey(computer)) && (ExcludedServices[computer].Contains(service))) return true;

        return false;
    }
}
