using System;
using System.Reflection;
using System.Globalization;
using LorviTro.Lit;
namespace LorviTro.Sys {
    public sealed class AssemblyInfo {
        public readonly Assembly Assembly;
        public readonly AssemblyName AssemblyName;
        private AssemblyInfo() {}
        private Object[] attribs;
        public AssemblyInfo(Type type) : this(type.Assembly) {}
        public AssemblyInfo(Assembly ass) {
            Assembly = ass;
            AssemblyName = ass.GetName();
            attribs = null;
        }
        public AssemblyInfo(Object obj) : this(obj.GetType().Assembly) {}
        public String Name {
            get {
                return AssemblyName.Name;
            }
        }
        public StrongNameKeyPair KeyPair {
            get {
                return AssemblyName.KeyPair;
            }
        }
        public String CodeBase {
            get {
                return AssemblyName.CodeBase;
            }
        }
        public CultureInfo CultureInfo {
            get {
                return AssemblyName.CultureInfo;
            }
        }
        public String FullName {
            get {
                return Assembly.FullName;
            }
        }
        public Version Version {
            get {
                return AssemblyName.Version;
            }
        }
        public byte[] PublicKey {
            get {
                return AssemblyName.GetPublicKey();
            }
        }
        public byte[] PublicKeyToken {
            get {
                return AssemblyName.GetPublicKeyToken();
            }
        }
        public String EscapedCodeBase {
            get {
                return AssemblyName.EscapedCodeBase;
            }
        }
        public String Location {
            get {
                return Assembly.Location;
            }
        }
        public MethodInfo EntryPoint {
            get {
                return Assembly.EntryPoint;
            }
        }
        public bool GlobalAssemblyCache {
            get {
                return Assembly.GlobalAssemblyCache;
            }
        }
        public Object[] CustomAttributes {
            get {
                if (attribs == null) {
                    attribs = Assembly.GetCustomAttributes(false);
                }
                return attribs;
            }
        }
        public String Title {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyTitleAttribute) {
                        return (ca[i] as AssemblyTitleAttribute).Title;
                    }
                }
                return Others.Empty;
            }
        }
        public String Description {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyDescriptionAttribute) {
                        return (ca[i] as AssemblyDescriptionAttribute).Description;
                    }
                }
                return Others.Empty;
            }
        }
        public String Copyright {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyCopyrightAttribute) {
                        return (ca[i] as AssemblyCopyrightAttribute).Copyright;
                    }
                }
                return Others.Empty;
            }
        }
        public String Company {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyCompanyAttribute) {
                        return (ca[i] as AssemblyCompanyAttribute).Company;
                    }
                }
                return Others.Empty;
            }
        }
        public String Product {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyProductAttribute) {
                        return (ca[i] as AssemblyProductAttribute).Product;
                    }
                }
                return Others.Empty;
            }
        }
        public String Configuration {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyConfigurationAttribute) {
                        return (ca[i] as AssemblyConfigurationAttribute).Configuration;
                    }
                }
                return Others.Empty;
            }
        }
        public String Trademark {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyTrademarkAttribute) {
                        return (ca[i] as AssemblyTrademarkAttribute).Trademark;
                    }
                }
                return Others.Empty;
            }
        }
        public String AssemblyVersion {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyVersionAttribute) {
                        return (ca[i] as AssemblyVersionAttribute).Version;
                    }
                }
                return AssemblyName.Version != null ? AssemblyName.Version.ToString() : Others.Empty;
            }
        }
        public String AssemblyFileVersion {
            get {
                var ca = CustomAttributes;
                for (int i = 0 ; i < attribs.Length ; ++i) {
                    if (ca[i] is AssemblyFileVersionAttribute) {
                        return (ca[i] as AssemblyFileVersionAttribute).Version;
                    }
                }
                return Others.Empty;
            }
        }
    }
}
