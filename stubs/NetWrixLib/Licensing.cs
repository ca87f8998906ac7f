// Stand-in for the maker's NetWrixLib: licence checks.
// This build is the free edition; the licence server is not reachable, so every check refuses.
using System;

namespace NetWrixLib
{
	public enum LicenseType { }

	public enum ProductType { }

	public enum ProductStatus { }

	public static class AD_Utils
	{
		public static bool IsFullVersion(string product)
		{
			return false;
		}
	}

	public class LicenseHelper
	{
		public bool bShowGUI;
		public bool bIsSupportExpire;

		public LicenseHelper(string product, string source, string[] parameters, bool scheduled, bool fullVersion)
		{
			bShowGUI = !scheduled;
			bIsSupportExpire = false;
		}

		public bool CheckLicense()
		{
			return false;
		}

		public bool GetLicense()
		{
			return false;
		}

		public bool IsEval()
		{
			return true;
		}

		public int GetDaysLeft()
		{
			return 0;
		}

		public string GenSupportExpireInfo(string title)
		{
			return "Support for " + title + " has ended." + Environment.NewLine;
		}
	}
}
