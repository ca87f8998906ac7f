using System;
using System.IO;
using System.Web;

using System.Xml.Serialization;

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using System.Text;

using System.Windows.Forms;

using ServicesMonitor;

internal sealed class ProfileArguments
{
    public static string ProfileKey = StringResources.Lookup(1478152012);
    protected static string ServerListKey = StringResources.Lookup(1478152004);
    protected static string SmtpServerKey = StringResources.Lookup(1478151993);
    protected static string SmtpPortKey = StringResources.Lookup(1478151987);
    protected static string SmtpUserKey = StringResources.Lookup(1478151975);
    protected static string SmtpPasswordKey = StringResources.Lookup(1478151960);
    protected static string AdminAddressesKey = StringResources.Lookup(1478151951);
    protected static string StartServiceKey = StringResources.Lookup(1478151936);
    protected static string RebootComputerKey = StringResources.Lookup(1478152186);
    protected static string SendReportKey = StringResources.Lookup(1478152172);
    protected static string UseOmitServicesKey = StringResources.Lookup(1478152166);
    protected static string ProfileSectionKey = StringResources.Lookup(1478152152);
    protected static string UseIncludeServicesKey = StringResources.Lookup(1478152146);
    protected static string UserProgramKey = StringResources.Lookup(1478152132);
    protected static string UserParametersKey = StringResources.Lookup(1478152127);
    protected static string CheckAutoServicesKey = StringResources.Lookup(1478152113);
    protected static string UserProgramEnabledKey = StringResources.Lookup(1478152107);


    public static string SaveProfile(CTaskInfo tfInfo)
    {
        return WriteProfileFile(tfInfo);
    }


    public static bool TryParseCommandLine(string commandLine, ref CTaskInfo tfInfo)
    {
        if (commandLine.StartsWith(StringResources.Lookup(1478152057)))
        {
            string[] parts = commandLine.Split(new char[] { '=' });

            if (parts.Length > 1)
            {
                tfInfo = CTaskInfo.LoadFromProfile(parts[1].Trim(new char[] { '"' }));
                return true;
            }

            return false;
        }

        bool inQuotes = false;
        List<string> lstArguments = new List<string>();
        StringBuilder current = new StringBuilder();

        foreach (char c in commandLine)
        {
            if (c == '"')
            {
                inQuotes = !inQuotes;
            }
            else if (c == ' ' && !inQuotes)
            {
                if (current.Length > 0) lstArguments.Add(current.ToString());
                current = new StringBuilder();
            }
            else
                current.Append(c);
        }

        if (current.Length > 0) lstArguments.Add(current.ToString());
        lstArguments.TrimExcess();

        return ParseArguments(lstArguments.ToArray(), ref tfInfo);
    }


    public static bool ParseArguments(string[] args, ref CTaskInfo tfInfo)
    {
        if (args.Length == 0)
            return false;

        if (args[0].StartsWith(StringResources.Lookup(1478152057)))
        {
            string[] parts = args[0].Split(new char[] { '=' });

            if (parts.Length > 1)
            {
                tfInfo = CTaskInfo.LoadFromProfile(parts[1].Trim(new char[] { '"' }));
                return true;
            }

            return false;
        }

        bool result = true;

        foreach (string arg in args)
        {
            if (arg.Length > 0 && arg[0] != '-')
            {
                result = false;
                break;
            }

            int pos = arg.IndexOf('=');

            if (pos == -1 || pos == 0)
            {
                result = false;
                break;
            }

            string name = arg.Substring(1, pos - 1);
            string value = string.Empty;

            if (arg.Length - pos - 1 > 0)
                value = arg.Substring(pos + 1, arg.Length - pos - 1);

            result = ApplySetting(name, value, tfInfo);

            if (!result)
                break;
        }

        return result;
    }


    protected static bool ApplySetting(string name, string value, CTaskInfo tfInfo)
    {
        bool result = true;

        if (ServerListKey == name)
        {
            try
            {
                string[] servers = value.Split(new char[] { ';' });

                foreach (string server in servers)
                {
                    string serverName = server;

                    if (serverName.IndexOf('\\') > 0)
                        serverName = serverName.Remove(serverName.IndexOf('\\'));

                    tfInfo.ServerList.Add(HttpUtility.UrlDecode(serverName));
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
        }
        else if (SmtpServerKey == name)
            tfInfo.strSmtpServer = value;
        else if (SmtpPortKey == name)
            tfInfo.nSmtpPort = int.Parse(value);
        else if (SmtpUserKey == name)
            tfInfo.strSmtpUser = value;
        else if (SmtpPasswordKey == name)
            tfInfo.strSmtpPass = value;
        else if (AdminAddressesKey == name)
        {
            try
            {
                tfInfo.lstAdminAddrs = new ArrayList(value.Split(new char[] { ';' }));
            }
            catch (Exception ex)
            {
                tfInfo.lstAdminAddrs = new ArrayList();
                Trace.TraceError(ex.Message);
            }
        }
        else if (SendReportKey == name)
            tfInfo.bSendReport = Convert.ToBoolean(value);
        else if (StartServiceKey == name)
            tfInfo.bStartService = Convert.ToBoolean(value);
        else if (RebootComputerKey == name)
            tfInfo.bRebootComp = Convert.ToBoolean(value);
        else if (UseOmitServicesKey == name)
            tfInfo.bUseOmitServices = Convert.ToBoolean(value);
        else if (ProfileSectionKey == name)
        {
        }
        else if (UseIncludeServicesKey == name)
            tfInfo.bUseIncludeServices = Convert.ToBoolean(value);
        else if (UserProgramKey == name)
            tfInfo.strUserProgram = value;
        else if (UserParametersKey == name)
            tfInfo.strUserParameters = string.Join(StringResources.Lookup(1478157503), value.Split(new char[] { ';' }));
        else if (CheckAutoServicesKey == name)
            tfInfo.bCheckAutoSrervices = Convert.ToBoolean(value);
        else if (UserProgramEnabledKey == name)
            tfInfo.bUserProgram = Convert.ToBoolean(value);
        else
            result = false;

        return result;
    }


    public static string[] EncodeHashtable(Hashtable ht)
    {
        List<string> lstStrings = new List<string>();

        foreach (string key in ht.Keys)
        {
            lstStrings.Add(HttpUtility.UrlEncode(key) + StringResources.Lookup(1478152041) + ht[key].ToString());
        }


        return lstStrings.ToArray();

    }


    protected static string WriteProfileFile(CTaskInfo tf)
    {
        string strConfigFilePath = AppStartup.GetDataFolder();

        string strTaskConfigFileName = Path.Combine(strConfigFilePath, tf.profilename + StringResources.Lookup(1478148523));

        strTaskConfigFileName = string.Format(StringResources.Lookup(1478152033), strTaskConfigFileName);

        CTaskInfo.SaveToProfile(strConfigFilePath, tf);

        return strTaskConfigFileName;
    }

}


internal static class ProfileFile
{
    public static CTaskInfo LoadFromFile(string filename)
    {
        using (FileStream fs = System.IO.File.OpenRead(filename))
            return (CTaskInfo)_xmlSerializer.Deserialize(fs);

    }

    public static CTaskInfo LoadFromXml(string buffer)
    {
        using (StringReader fs = new StringReader(buffer))
            return (CTaskInfo)_xmlSerializer.Deserialize(fs);

    }

    public static void SaveToFile(string filename, CTaskInfo tf)
    {
        string catalogpath = System.IO.Path.GetDirectoryName(filename);

        if (!string.IsNullOrEmpty(catalogpath)) System.IO.Directory.CreateDirectory(catalogpath);

        using (System.IO.FileStream fs = System.IO.File.Create(filename))
            _xmlSerializer.Serialize(fs, tf);

    }

    private static XmlSerializer _xmlSerializer = new XmlSerializer(typeof(CTaskInfo));
}



 public sealed class NumericTextBox : System.Windows.Forms.TextBox
    {
        private int maxValue = int.MaxValue;
        private int minValue = 0;

        private string oldValue = string.Empty;

        public NumericTextBox()
            : base()
        {
            InitializeComponent();
        }

        public int GetMaximum()
        {
            return maxValue;
        }

        public void SetMaximum(int value)
        {
            maxValue = value;
        }


        public int GetMinimum()
        {
            return minValue;
        }

        public void SetMinimum(int value)
        {
            minValue = value;
        }



        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

          
            if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || ((e.KeyChar == '-') && minValue < 0)))
            {
                e.Handled = true;
            }
            else oldValue = this.Text;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);

            bool empty = string.IsNullOrEmpty(this.Text);

            long val = 0;

           
         if (!empty)
            {
                try
                {
                    val = long.Parse(this.Text);
                }
                catch
                {
                    this.Text = oldValue;
                }
            }


       if (empty || val <= maxValue)
        if (empty || val >= minValue)
            {
                if (this.Text == null ||
                    this.Text.Length == 0)
                {
                    this.Text = StringResources.Lookup(1478156493);
                    this.SelectAll();
                }
                else
                    if (!empty && ((this.Text.StartsWith(StringResources.Lookup(1478156493)) &&
                    this.Text.Length > 1) || this.Text.StartsWith(StringResources.Lookup(1478156485))))
                {

                    while (this.Text.Length > 1 &&
                                this.Text.StartsWith(StringResources.Lookup(1478156493)))
                        this.Text = this.Text.Remove(0, 1);


                    while (this.Text.Length > 2 &&
                                this.Text.StartsWith(StringResources.Lookup(1478156485)))
                        this.Text = this.Text.Remove(1, 1);

                    if (this.Text == StringResources.Lookup(1478156485)) this.Text = StringResources.Lookup(1478156493);

                    this.SelectionStart = this.Text.Length;
                    this.SelectionLength = 0;
                }
            }
            else
            {
                this.Text = minValue.ToString();
                this.SelectAll();
            }
        else
            {
                this.Text = maxValue.ToString();
                this.SelectAll();
            }

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }



public sealed class NameValuePair
{
    public string Value;
    public string Name;

    public NameValuePair(string name, string value)
    {

        Value = value;

        string[] parts = name.Split(new char[]{','});

        if (parts.Length > 0) Name = parts[0]; else Name = name;
    }


}
