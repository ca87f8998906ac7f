/*
 * Builds the pieces of a status report as strings: a table of services with optional per-service
 * actions, a server list, the check outcome, license and update notices, and the machine name.
 * Markup and wording come from StringResources.Lookup and Resources2, so the helpers only join
 * fragments in a fixed order. BuildReport drives the header, one row per service, and the footer,
 * while the other public methods each return one independent section.
 */
using System;
using System.Collections.Generic;

internal static class SupportInfoBuilder
{
    /// <summary>
    /// The details column fragment is inserted before the closing fragment only when showDetails is
    /// set, matching the extra cell that BuildServiceRow adds.
    /// </summary>
    static string BuildTableHeader(bool showDetails)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        text.Append(StringResources.Lookup(1478151549));
        text.Append(StringResources.Lookup(1478151481));
        text.Append(StringResources.Lookup(1478151431));

        if (showDetails)
            text.Append(StringResources.Lookup(1478151628));

        text.Append(StringResources.Lookup(1478151583));

        return text.ToString();
    }

    static string BuildServiceRow(ServiceInfo service, BoolDictionary actions, int rowIndex, bool showDetails)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        // Even rows take the first color and odd rows the second, so rows 0, 1, 2 get first,
        // second, first.
        string color = rowIndex % 2 == 0
            ? StringResources.Lookup(1478151557)
            : StringResources.Lookup(1478151571);

        text.Append(StringResources.Lookup(1478151295));
        text.Append(string.Format(StringResources.Lookup(1478151280), color, service.ComputerName));
        text.Append(string.Format(StringResources.Lookup(1478151280), color, service.ServiceName));

        if (showDetails)
        {
            text.Append(string.Format(StringResources.Lookup(1478151240), color));

            // Each action is followed by the same separator fragment; actions whose value is false
            // are wrapped in two extra fragments to set them apart.
            foreach (KeyValuePair<string, bool> pair in actions)
            {
                string action = pair.Key;

                if (!pair.Value)
                    action = StringResources.Lookup(1478151208) + action + StringResources.Lookup(1478151185);

                text.Append(action + StringResources.Lookup(1478151175));
            }

            text.Append(StringResources.Lookup(1478151419));
        }

        text.Append(StringResources.Lookup(1478151583));

        return text.ToString();
    }

    static string GetTableFooter()
    {
        return StringResources.Lookup(1478151407);
    }

    /// <summary>
    /// Returns the machine name joined to the domain by a dot and lowercased, e.g. SRV01 and CORP
    /// give srv01.corp. The USERDOMAIN variable is preferred over Environment.UserDomainName, and
    /// if reading either throws, only the machine name is returned.
    /// </summary>
    static string GetFullComputerName()
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder(System.Environment.MachineName);

        try 
        {
            string userDomain = System.Environment.GetEnvironmentVariable("userdomain");
            
            if (!string.IsNullOrEmpty(userDomain))
                text.Append("." + userDomain);
            else 
                text.Append("." + System.Environment.UserDomainName);
        }
        catch
        {
        }
        return text.ToString().ToLower();
    }

    public static string GetCheckOutcome(bool checkFailed, bool hasUnreachableComputers)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        // There are three outcomes: all clear when nothing failed and every computer was reached;
        // otherwise unreachable computers take precedence over a failed check when both are set.
        if (!(checkFailed || hasUnreachableComputers))
            text.Append(Resources2.GetResourceText070() + Environment.NewLine);
        else if (hasUnreachableComputers)
            text.Append(Resources2.GetResourceText073() + Environment.NewLine);
        else
            text.Append(Resources2.GetResourceText075() + Environment.NewLine);

        return text.ToString();
    }

    public static string GetUpdateInfo()
    {
        string text = string.Empty;

        // Returns empty unless updates are enabled for the product code. A trailing four-character
        // <br> is cut and replaced by a newline so the next section starts on its own line.
        if (NetWrixLib.Updater.IsUpdateOn(NetWrixLib.About.productCode))
        {
            text = NetWrixLib.Updater.GenerateUpdateInfo(
                NetWrixLib.About.title,
                NetWrixLib.About.productCode,
                NetWrixLib.About.version,
                StringResources.Lookup(1478157080));

            if (!string.IsNullOrEmpty(text))
            {
                if (text.EndsWith("<br>"))
                    text = text.Remove(text.Length - 4, 4);

                text += Environment.NewLine;
            }
        }
        return text;
    }

    public static string GetLicenseStatus()
    {
        System.Text.StringBuilder decStr = new System.Text.StringBuilder();
        // The days left are read up front but used only for an evaluation license.
        int decDaysLeft = AppStartup.LicenseInfo.GetDaysLeft();

        // Non-full versions get an empty string. A full version without a valid license gets a
        // notice; with a license, an evaluation shows its days left, and otherwise text appears
        // only when support has expired.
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

    public static string BuildServerList(List<string> computers)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        // An empty list yields an empty string rather than an empty section.
        if (computers.Count > 0)
        {
            text.Append(StringResources.Lookup(1478151377));
            text.Append(StringResources.Lookup(1478151358) + Resources2.GetResourceText112() + StringResources.Lookup(1478151344));

            foreach (string computer in computers)
                text.Append(computer + StringResources.Lookup(1478151175));

            text.Append(StringResources.Lookup(1478151328));
        }
        return text.ToString();
    }

    public static string GetLicenseNotice()
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        // Full and non-full versions each get one fixed notice line.
        if (!AppStartup.IsFullVersion)
            text.Append(string.Format(Resources2.GetResourceText059()) + Environment.NewLine);
        else
            text.Append(string.Format(Resources2.GetResourceText060()) + Environment.NewLine);

        return text.ToString();
    }

    public static string BuildReport(Dictionary<ServiceInfo, BoolDictionary> services, bool showDetails)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        text.Append(BuildTableHeader(showDetails));

        // rowIndex counts rows in dictionary enumeration order and only drives the alternating row
        // color.
        int rowIndex = 0;

        foreach (KeyValuePair<ServiceInfo, BoolDictionary> pair in services)
        {
            text.Append(BuildServiceRow(pair.Key, pair.Value, rowIndex, showDetails));
            rowIndex++;
        }

        text.Append(GetTableFooter());
        text.Append(StringResources.Lookup(1478151175));

        return text.ToString();
    }

    public static string GetMachineSummary()
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        text.Append(Resources2.GetResourceText058() + StringResources.Lookup(1478151175));
        text.Append(StringResources.Lookup(1478151309));
        // The lowercased machine-and-domain name ends the summary, followed by a newline.
        text.Append(GetFullComputerName() + Environment.NewLine);

        return text.ToString();
    }

    public static string GetProductTitle()
    {
        return Resources2.GetResourceText091();
    }

    public static string FormatHeading(string text)
    {
        // The heading text goes in as the first format argument, with a second fixed resource text
        // as the second.
        return string.Format(Resources2.GetResourceText092(), text, Resources2.GetResourceText093());
    }
}
