/*
 * Exposes the running Windows version as static read-only values: version numbers, service pack,
 * product, platform and NT role flags, and the suite bit set. Version formats these numbers into
 * one string, and the Suite properties each test one bit of Suite.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Txt;

namespace LorviTro.Sys
{
	/// <summary>
	/// Skips the runtime security stack walk on calls into kernel32 from this class.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static class OsInfo
	{
		[DllImport("kernel32.dll", EntryPoint="GetVersionExA", ExactSpelling=true)]
		private static unsafe extern bool GetVersionExA(byte* ver);

		public static readonly string ServicePack, System;
		public static readonly int VersionBuild, VersionMajor, VersionMinor;
		public static readonly short ServicePackMajor, ServicePackMinor;
		public static readonly SuiteWindows Suite;
		public static readonly bool NTDomain, NTServer, NTWorkStation;
		public static readonly bool Win9x, WinCE, WinNT, Minimum2K, MinimumXP;
		public static readonly WindowsProduct Windows;

		/// <summary>
		/// The build number appears only when it is non-zero, and the service pack only when it is
		/// non-empty, after a space. With 5, 1, build 2600 and "Service Pack 3" the result is
		/// "5.1.2600 Service Pack 3"; with build 0 and no service pack it is "5.1".
		/// </summary>
		public static string Version
		{
			get
			{
				if (VersionBuild != 0)
				{
					if (ServicePack.Length != 0) return VersionMajor + "."+ VersionMinor + "." + VersionBuild + " " + ServicePack;
					return VersionMajor + "." + VersionMinor + "." + VersionBuild;
				}
				if (ServicePack.Length != 0) return VersionMajor + "." + VersionMinor + " " + ServicePack;
				return VersionMajor + "." + VersionMinor + "";
			}
		}

		/// <summary>
		/// Each of these properties tests one flag of Suite, so several can be true at the same
		/// time.
		/// </summary>
		public static bool SuiteBackOffice { get { return ((Suite & SuiteWindows.BackOffice) != 0); } }
		public static bool SuiteBlade { get { return ((Suite & SuiteWindows.Blade) != 0); } }
		public static bool SuiteCommunications { get { return ((Suite & SuiteWindows.Communications) != 0); } }
		public static bool SuiteDataCenter { get { return ((Suite & SuiteWindows.DataCenter) != 0); } }
		public static bool SuiteEmbeddedNT { get { return ((Suite & SuiteWindows.EmbeddedNT) != 0); } }
		public static bool SuiteEmbeddedRestricted { get { return ((Suite & SuiteWindows.EmbeddedRestricted) != 0); } }
		public static bool SuiteEnterprise { get { return ((Suite & SuiteWindows.Enterprise) != 0); } }
		public static bool SuitePersonal { get { return ((Suite & SuiteWindows.Personal) != 0); } }
		public static bool SuiteSecurityAppliance { get { return ((Suite & SuiteWindows.SecurityAppliance) != 0); } }
		public static bool SuiteSingleUserTS { get { return ((Suite & SuiteWindows.SingleUserTS) != 0); } }
		public static bool SuiteSmallBusiness { get { return ((Suite & SuiteWindows.SmallBusiness) != 0); } }
		public static bool SuiteSmallBusinessRestricted { get { return ((Suite & SuiteWindows.SmallBusinessRestricted) != 0); } }
		public static bool SuiteTerminal { get { return ((Suite & SuiteWindows.Terminal) != 0); } }
	}
}
