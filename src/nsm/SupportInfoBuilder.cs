using System;
using System.Collections.Generic;

internal static class SupportInfoBuilder
{
    static string BuildTableHeader(bool showDetails)
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        decStr.Append(StringResources.Lookup(1478151549));
        decStr.Append(StringResources.Lookup(1478151481));
        decStr.Append(StringResources.Lookup(1478151431));

        if (showDetails)
            decStr.Append(StringResources.Lookup(1478151628));

        decStr.Append(StringResources.Lookup(1478151583));

        return decStr.ToString();
    }

    static string BuildServiceRow(ServiceInfo service, BoolDictionary states, int decCount, bool showDetails)
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        string decColor = decCount % 2 == 0
            ? StringResources.Lookup(1478151557)
            : StringResources.Lookup(1478151571);

        decStr.Append(StringResources.Lookup(1478151295));
        decStr.Append(string.Format(StringResources.Lookup(1478151280), decColor, service.ComputerName));
        decStr.Append(string.Format(StringResources.Lookup(1478151280), decColor, service.ServiceName));

        if (showDetails)
        {
            decStr.Append(string.Format(StringResources.Lookup(1478151240), decColor));

            foreach (KeyValuePair<string, bool> pair in states)
            {
                string decRow = pair.Key;

                if (!pair.Value)
                    decRow = StringResources.Lookup(1478151208) + decRow + StringResources.Lookup(1478151185);

                decStr.Append(decRow + StringResources.Lookup(1478151175));
            }

            decStr.Append(StringResources.Lookup(1478151419));
        }

        decStr.Append(StringResources.Lookup(1478151583));

        return decStr.ToString();
    }

    static string GetTableFooter()
    {
        return StringResources.Lookup(1478151407);
    }

    static string GetDomainSession()
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder(System.Environment.MachineName);

        try 
        {
            string decCS = System.Environment.GetEnvironmentVariable("userdomain");
            bool decEmptyString = !string.IsNullOrEmpty(decCS);
            
            if (decEmptyString)
                decStr.Append("." + decCS);
            else 
                decStr.Append("." + System.Environment.UserDomainName);
        }
        catch
        {
        }
        return decStr.ToString().ToLower();
    }

    public static string GetEditionLabel(bool incCallHome, bool isEarlyAccess)
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        if (!(incCallHome || isEarlyAccess))
            decStr.Append(Resources2.GetResourceText070() + Environment.NewLine);
        else if (isEarlyAccess)
            decStr.Append(Resources2.GetResourceText073() + Environment.NewLine);
        else
            decStr.Append(Resources2.GetResourceText075() + Environment.NewLine);

        return decStr.ToString();
    }

    public static string GetUpdateInfo()
    {
        string decStr = string.Empty;

        if (NetWrixLib.Updater.IsUpdateOn(NetWrixLib.About.productCode))
        {
            decStr = NetWrixLib.Updater.GenerateUpdateInfo(
                NetWrixLib.About.title,
                NetWrixLib.About.productCode,
                NetWrixLib.About.version,
                StringResources.Lookup(1478157080));

            if (!string.IsNullOrEmpty(decStr))
            {
                if (decStr.EndsWith("<br>"))
                    decStr = decStr.Remove(decStr.Length - 4, 4);

                decStr += Environment.NewLine;
            }
        }
        return decStr;
    }

    public static string GetLicenseStatus()
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();
        int decDaysLeft = AppStartup.LicenseInfo.GetDaysLeft();

        if (AppStartup.IsFullVersion)
        {
            if (!AppStartup.LicenseInfo.GetLicense())
            {
                decStr.Append(Resources2.GetResourceText042() + Environment.NewLine);
            }
            else
            {
                if (AppStartup.LicenseInfo.IsEval())
                    decStr.Append(string.Format(Resources2.GetResourceText043() + Environment.NewLine, decDaysLeft));
                else
                    if (AppStartup.LicenseInfo.bIsSupportExpire)
                        decStr.Append(AppStartup.LicenseInfo.GenSupportExpireInfo(NetWrixLib.About.title));
            }
        }

        return decStr.ToString();
    }

    public static string BuildServerList(List<string> decList)
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        if (decList.Count > 0)
        {
            decStr.Append(StringResources.Lookup(1478151377));
            decStr.Append(StringResources.Lookup(1478151358) + Resources2.GetResourceText112() + StringResources.Lookup(1478151344));

            foreach (string decRow in decList)
                decStr.Append(decRow + StringResources.Lookup(1478151175));

            decStr.Append(StringResources.Lookup(1478151328));
        }
        return decStr.ToString();
    }

    public static string GetLicenseNotice()
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        if (!AppStartup.IsFullVersion)
            decStr.Append(string.Format(Resources2.GetResourceText059()) + Environment.NewLine);
        else
            decStr.Append(string.Format(Resources2.GetResourceText060()) + Environment.NewLine);

        return decStr.ToString();
    }

    public static string BuildReport(Dictionary<ServiceInfo, BoolDictionary> services, bool showDetails)
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        decStr.Append(BuildTableHeader(showDetails));

        int decCount = 0;

        foreach (KeyValuePair<ServiceInfo, BoolDictionary> pair in services)
        {
            decStr.Append(BuildServiceRow(pair.Key, pair.Value, decCount, showDetails));
            decCount++;
        }

        decStr.Append(GetTableFooter());
        decStr.Append(StringResources.Lookup(1478151175));

        return decStr.ToString();
    }

    public static string GetMachineSummary()
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();

        decStr.Append(Resources2.GetResourceText058() + StringResources.Lookup(1478151175));
        decStr.Append(StringResources.Lookup(1478151309));
        decStr.Append(GetDomainSession() + Environment.NewLine);

        return decStr.ToString();
    }

    public static string GetProductTitle()
    {
        return Resources2.GetResourceText091();
    }

    public static string FormatHeading(string text)
    {
        return string.Format(Resources2.GetResourceText092(), text, Resources2.GetResourceText093());
    }
}
