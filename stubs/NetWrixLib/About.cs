// Stand-in for the maker's NetWrixLib: the about box and the update service.
// The update service cannot be reached, so no update is ever on.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NetWrixLib
{
	public static class About
	{
		public static string title = string.Empty;
		public static string version = string.Empty;
		public static string productCode = string.Empty;
		public static Image iconImage;
		public static ProductType licenseProductType;
		public static ProductStatus licenseProductStatus;
		public static DateTime licenseExpired = DateTime.MaxValue;
		public static LicenseHelper licenseHelperInfo;
		public static bool bShowUpdSettingsBtn;

		static string productUrl = string.Empty;
		static string supportUrl = string.Empty;

		public static void SetProductInfoByAssembly()
		{
			Assembly asm = Assembly.GetEntryAssembly();
			if (asm == null)
				asm = Assembly.GetCallingAssembly();
			AssemblyTitleAttribute[] titles = (AssemblyTitleAttribute[])asm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			if (titles.Length > 0 && !string.IsNullOrEmpty(titles[0].Title))
				title = titles[0].Title;
			else
				title = asm.GetName().Name;
			version = asm.GetName().Version.ToString();
		}

		public static void SetProductTypeAndStatus(LicenseHelper helper)
		{
			licenseHelperInfo = helper;
		}

		public static void SetCheckLicenseInfo(LicenseHelper helper)
		{
			licenseHelperInfo = helper;
		}

		public static void SetUrlsDefault(string product)
		{
			productUrl = "http://www.vendor.example/" + product;
		}

		public static void SetTechSupportDefault()
		{
			supportUrl = "mailto:support@vendor.example";
		}

		// Mono's windows have no system menu; nothing to append.
		public static void AppendSystemMenu(int handle)
		{
		}

		public static void Show()
		{
			string text = title + Environment.NewLine + "Version " + version + Environment.NewLine
				+ "Product code: " + productCode;
			if (productUrl.Length > 0)
				text += Environment.NewLine + productUrl;
			if (supportUrl.Length > 0)
				text += Environment.NewLine + "Support: " + supportUrl;
			MessageBox.Show(text, "About " + title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	public class Updater
	{
		public Updater(string title, string productCode, string version, string company)
		{
		}

		public void StartUpdate(LicenseHelper licenseHelper, bool topmost)
		{
		}

		public static bool IsUpdateOn(string productCode)
		{
			return false;
		}

		public static string GenerateUpdateInfo(string title, string productCode, string version, string product)
		{
			return string.Empty;
		}
	}
}
