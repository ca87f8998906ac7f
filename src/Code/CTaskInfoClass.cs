/*
 * Holds a monitoring task's settings as an object serialized to XML under an NSM root element, and
 * loads or saves it as a named profile file. LoadFromProfile falls back to a defaulted object when
 * reading fails, and SaveToProfile writes to a file named after profilename. ServerSettings pairs
 * one server name with its auto-service flag and service list.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using NetWrixLib;
using System.Xml.Serialization;

namespace ServicesMonitor
{
    [XmlRoot("NSM")]
    public class CTaskInfo
    {
        public const string ProductCode = @"Services Monitor";

        /// <summary>
        /// Fields marked XmlIgnore, such as profilename and the lowercased domain, are not stored
        /// in the profile and are rebuilt on each run.
        /// </summary>
        [XmlIgnore]
        public bool bTaskScheduled;
        [XmlIgnore]
        public bool bTopmost = false;

        [XmlIgnore]
        public string strDomainName;

        public bool bUseOmitServices;
        public bool bUseIncludeServices;

        public bool bUserProgram;

        public bool bCheckAutoSrervices;
        public bool bStartService;
        public bool bRebootComp;

        public bool bSendReport;

        public string strUserProgram;
        public string strUserParameters;

        public string strSmtpServer;


        public int nSmtpPort;
        public string strSmtpUser;
        public string strSmtpPass;
        [XmlIgnore]
        public string profilename = @"default";
        [XmlArrayItem("Server")]
        public List<string> ServerList = new List<string>();

        [XmlArrayItem("Mail", Type = typeof(string)), XmlArray("MailList")]
        public ArrayList lstAdminAddrs;

        /// <summary>
        /// The parameterless constructor, which XML serialization needs, skips the localhost server
        /// and default mail address, so a loaded profile's lists hold only what the file contains.
        /// </summary>
        public CTaskInfo()
            : this(false)
        {
        }

        public CTaskInfo(bool loadDefaults)
        {
            this.lstAdminAddrs = new ArrayList();

            this.bTaskScheduled = true;
            this.bSendReport = true;

            this.bCheckAutoSrervices = true;

            // Omitting services is on by default only when the full-version check passes.
            if (AD_Utils.IsFullVersion(StringResources.Lookup(1478157080)))
                this.bUseOmitServices = true;

            this.nSmtpPort = 25; //default smptp port  

            this.bUserProgram = false;
            this.strUserProgram = string.Empty;
            this.strUserParameters = string.Empty;

            // The domain comes from the USERDOMAIN environment variable, is lowercased, and
            // doubles as the default SMTP server; if the variable is unset, both stay null.
            this.strDomainName = Environment.GetEnvironmentVariable("userdomain");

            if (!string.IsNullOrEmpty(this.strDomainName))
                this.strDomainName = this.strDomainName.ToLower();

            this.strSmtpServer = this.strDomainName;


            if (loadDefaults)
            {
                this.ServerList.Add("localhost");

                // For example, user admin in domain corp gives admin@corp, which also becomes the
                // only admin mail address.
                if (!string.IsNullOrEmpty(this.strDomainName))
                    this.strSmtpUser = Environment.UserName + "@" + this.strDomainName;
                else
                    this.strSmtpUser = "administrator@defaultdomain";

                this.lstAdminAddrs.Add(this.strSmtpUser);
            }
        }
        [XmlIgnore]
        public static string strError = string.Empty;
        /// <summary>
        /// Starts from a defaulted object, so a failed load is only logged as a warning and still
        /// yields a usable profile; on success the profile name comes from the file name without
        /// extension, e.g. main.xml gives main.
        /// </summary>
        public static CTaskInfo LoadFromProfile(string path)
        {
            CTaskInfo pi = new CTaskInfo(true);
            try
            {
                pi = ProfileFile.LoadFromFile(path);
                pi.profilename = System.IO.Path.GetFileNameWithoutExtension(path);
            }
            catch (Exception e)
            {
                Trace.TraceWarning(@"Cannot load profile {0}! Reason: {1}", path, e.Message);
                Trace.TraceInformation("ok. create new profile");
            }
            return pi;
        }

        /// <summary>
        /// Writes to path/profilename.xml, so path is a folder here, unlike LoadFromProfile, which
        /// takes a file path; any exception is swallowed and reported as false.
        /// </summary>
        public static bool SaveToProfile(string path, CTaskInfo obj)
        {
            try 
            { 
                string FullPath = System.IO.Path.Combine(path, obj.profilename + ".xml");
                ProfileFile.SaveToFile(FullPath, obj); 
            }
            catch { return false; }
            return true;
        }
    }

#region Helper classes

    public class ServerSettings
    {
        public string ServerName;
        public bool CheckAutoServices;
        public List<string> Services;

        public ServerSettings(string serverName, bool autoservices, List<string> services)
        {
            try
            {
                // Keeps the text before the first comma, e.g. "srv1,extra" becomes "srv1"; a null
                // name throws here, is logged, and is stored as null.
                this.ServerName = serverName.Split(',')[0];
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                
                this.ServerName = serverName;
            }

            this.CheckAutoServices = autoservices;
            this.Services = services;
        }
    }
    #endregion
    
}
