// Stand-in for the Unity engine: Application, with the host's settings and this machine's network state.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    /// <summary>
    /// The running application. Its names and version come from the entry program's assembly
    /// attributes (Product, Company, InformationalVersion or Version).
    /// </summary>
    public static class Application
    {
        private static readonly Lazy<Assembly> s_Entry = new Lazy<Assembly>(() => Assembly.GetEntryAssembly());

        public static string productName
        {
            get
            {
                Assembly entry = s_Entry.Value;
                string product = entry?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
                return string.IsNullOrEmpty(product) ? entry?.GetName().Name ?? string.Empty : product;
            }
        }

        public static string companyName
        {
            get
            {
                string company = s_Entry.Value?.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
                return string.IsNullOrEmpty(company) ? "DefaultCompany" : company;
            }
        }

        /// <summary>The informational version without its "+source" suffix, else the assembly version.</summary>
        public static string version
        {
            get
            {
                Assembly entry = s_Entry.Value;
                string informational = entry?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
                if (!string.IsNullOrEmpty(informational))
                {
                    int plus = informational.IndexOf('+');
                    return plus >= 0 ? informational.Substring(0, plus) : informational;
                }
                Version assemblyVersion = entry?.GetName().Version;
                return assemblyVersion == null ? "0.1" : assemblyVersion.ToString(3);
            }
        }

        /// <summary>"com.Company.Product", letters, digits, '-' and '_' kept, as Unity's default bundle identifier.</summary>
        public static string identifier
        {
            get { return "com." + IdentifierPart(companyName) + "." + IdentifierPart(productName); }
        }

        private static string IdentifierPart(string text)
        {
            var builder = new StringBuilder();
            foreach (char c in text)
            {
                if (char.IsLetterOrDigit(c) || c == '-' || c == '_')
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>EngineHost.Reachability if set, else LAN when any non-loopback interface is up.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                NetworkReachability? forced = EngineHost.Reachability;
                if (forced.HasValue)
                {
                    return forced.Value;
                }
                try
                {
                    bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                        n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                    return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                }
                catch (NetworkInformationException)
                {
                    return NetworkReachability.NotReachable;
                }
            }
        }

        /// <summary>True while frames run (from the first EngineHost.RunFrame until Quit).</summary>
        public static bool isPlaying
        {
            get { return EngineHost.s_Playing; }
        }

        /// <summary>True while frames run and obj is a scene object, not an asset.</summary>
        public static bool IsPlaying(Object obj)
        {
            if (!EngineHost.s_Playing)
            {
                return false;
            }
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            return go == null || !go.m_IsAsset;
        }
    }
}
