using System;
using System.Runtime.InteropServices;
using System.Security;

namespace LorviTro.Sys
{
    #region OsInfo
    /// <summary>
    /// Retrieves information about the operating system that is currently in use.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    public static class OsInfo
    {
        /// <summary>
        /// The ANSI entry point is bound by its exact name, so no A or W suffix is tried, and any
        /// strings in the returned structure are single-byte characters. The raw byte pointer means
        /// the caller owns the buffer. Under the Win32 convention its leading size field must be
        /// set before the call. A false return means the buffer was not filled.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, EntryPoint = "GetVersionExA")]
        private static extern unsafe bool GetVersionExA(byte* ver);

        /// <summary>
        /// Contains a service pack string the operating system is using.
        /// </summary>
        public readonly static string ServicePack;
        /// <summary>
        /// Contains a string representation of the operating system.
        /// </summary>
        public readonly static string System;
        /// <summary>
        /// Contains the build number of the operating system.
        /// </summary>
        public readonly static int VersionBuild;
        /// <summary>
        /// Contains the specific major version number of the currently executing operating system.
        /// </summary>
        public readonly static int VersionMajor;            
        /// <summary>
        /// Contains the specific minor version number of the operating system.
        /// </summary>
        public readonly static int VersionMinor;
        /// <summary>
        /// Contains the major version number of the operating system's latest service pack.
        /// </summary>
        public readonly static short ServicePackMajor;
        /// <summary>
        /// Contains the minor version number of the operating system's latest service pack.
        /// </summary>
        public readonly static short ServicePackMinor;
        /// <summary>
        /// Return and represent Product suite type.
        /// </summary>
        public readonly static SuiteWindows Suite;
        /// <summary>
        /// Gets a value indicating whether the WindowsVersion is based on Windows NT Domain.
        /// </summary>
        public readonly static bool NTDomain;
        /// <summary>
        /// Gets a value indicating whether the WindowsVersion is based on Windows NT Server.
        /// </summary>
        public readonly static bool NTServer;
        /// <summary>
        /// Gets a value indicating whether the WindowsVersion is based on Windows NT Work Station.
        /// </summary>
        public readonly static bool NTWorkStation;
        /// <summary>
        /// Determine if is Windows 9x.
        /// </summary>
        public readonly static bool Win9x;
        /// <summary>
        /// Gets a value indicating whether the WindowsVersion is based on Windows CE.
        /// </summary>
        public readonly static bool WinCE;
        /// <summary>
        /// Determine if is base on Windows NT's core.
        /// </summary>
        public readonly static bool WinNT;
        /// <summary>
        /// Determine if is Windows 2000 minimum.
        /// </summary>
        public readonly static bool Minimum2K;
        /// <summary>
        /// Determine if Windows XP minimum.
        /// </summary>
        public readonly static bool MinimumXP;
        /// <summary>
        /// Determine Windows product.
        /// </summary>
        public readonly static WindowsProduct Windows;
        /// <summary>
        /// Gets a string representation of the actual operating system. 
        /// </summary>
        public static string Version
        {
            // Builds "major.minor", then adds ".build" and " servicepack" only when each is
            // present, so no stray dot or trailing space appears.
            get
            {
                // A build number of zero is treated as unknown and left out rather than printed as
                // ".0".
                if (OsInfo.VersionBuild != 0)
                {
                    // An empty service pack string means none is installed, so the separating
                    // space is dropped with it.
                    if (OsInfo.ServicePack.Length != 0)
                    {
                        // For major 5, minor 1, build 2600 and service pack "Service Pack 3", this
                        // gives "5.1.2600 Service Pack 3".
                        return string.Concat(new string[] { OsInfo.VersionMajor.ToString(), ".", OsInfo.VersionMinor.ToString(), ".", OsInfo.VersionBuild.ToString(), " ", OsInfo.ServicePack });
                    }
                    // For 6, 1, 7601 with no service pack, this gives "6.1.7601".
                    return string.Concat(new string[] {OsInfo.VersionMajor.ToString(), ".", OsInfo.VersionMinor.ToString(), ".", OsInfo.VersionBuild.ToString() });
                }
                // The build is unknown here, so only major, minor and the service pack are joined,
                // for example "4.0 Service Pack 6".
                if (OsInfo.ServicePack.Length != 0)
                {
                    return string.Concat(new string[] { OsInfo.VersionMajor.ToString(), ".", OsInfo.VersionMinor.ToString(), " ", OsInfo.ServicePack });
                }
                // This is the shortest form when neither a build nor a service pack is known.
                // Major 4 and minor 0 give "4.0".
                return OsInfo.VersionMajor.ToString() + "." + OsInfo.VersionMinor.ToString();
            }
        }
        /// <summary>
        /// Determine if is the Windows product is BackOffice.
        /// </summary>
        public static bool SuiteBackOffice
        {
            // Each Suite* property tests one bit of the Suite flags. Several can be true at once,
            // for example Enterprise together with Terminal.
            get
            {
                // Any overlap with the flag counts as true. A flag value made of several bits
                // would match when only one of them is set.
                return ((Suite & SuiteWindows.BackOffice) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Blade.
        /// </summary>
        public static bool SuiteBlade
        {
            get
            {
                return ((Suite & SuiteWindows.Blade) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Communications.
        /// </summary>
        public static bool SuiteCommunications
        {
            get
            {
                return ((Suite & SuiteWindows.Communications) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product DataCenter
        /// </summary>
        public static bool SuiteDataCenter
        {
            get
            {
                // DataCenter is tested on its own bit, independently of Enterprise, so a caller
                // that needs both must check both.
                return ((Suite & SuiteWindows.DataCenter) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Embedded.
        /// </summary>
        public static bool SuiteEmbeddedNT
        {
            get
            {
                // This reports the embedded NT suite bit only. WinCE is a separate field and is
                // not derived from this flag.
                return ((Suite & SuiteWindows.EmbeddedNT) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product EmbeddedRestricted.
        /// </summary>
        public static bool SuiteEmbeddedRestricted
        {
            get
            {
                // EmbeddedRestricted is its own bit and does not imply that SuiteEmbeddedNT is
                // true.
                return ((Suite & SuiteWindows.EmbeddedRestricted) != 0);
            }
        }
        /// <summary>
        /// Determine if is Product suite type Enterprise Edition.
        /// </summary>
        public static bool SuiteEnterprise
        {
            get
            {
                return ((Suite & SuiteWindows.Enterprise) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Personal.
        /// </summary>
        public static bool SuitePersonal
        {
            get
            {
                return ((Suite & SuiteWindows.Personal) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product SecurityAppliance.
        /// </summary>
        public static bool SuiteSecurityAppliance
        {
            get
            {
                return ((Suite & SuiteWindows.SecurityAppliance) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Single User Terminal Services.
        /// </summary>
        public static bool SuiteSingleUserTS
        {
            get
            {
                // Single-user terminal services has its own bit, separate from SuiteTerminal, so
                // the two are checked independently.
                return ((Suite & SuiteWindows.SingleUserTS) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Small Business  
        /// </summary>
        public static bool SuiteSmallBusiness
        {
            get
            {
                return ((Suite & SuiteWindows.SmallBusiness) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product SmallBusinessRestricted.  
        /// </summary>
        public static bool SuiteSmallBusinessRestricted
        {
            get
            {
                // This restricted variant is tested apart from SmallBusiness, so either one may be
                // true without the other.
                return ((Suite & SuiteWindows.SmallBusinessRestricted) != 0);
            }
        }
        /// <summary>
        /// Determine if is the Windows product Terminal.
        /// </summary>
        public static bool SuiteTerminal
        {
            get
            {
                // This is true whenever the terminal services bit is set in Suite, whatever the
                // other edition flags are.
                return ((Suite & SuiteWindows.Terminal) != 0);
            }
        }
    }
    #endregion OsInfo
}
