using System.Runtime.InteropServices;
using AutoMate.Plugins;
using Microsoft.Win32;

namespace AutoMate.Utilities.v10
{
    /// <summary>
    /// Facts about the installed host.
    /// </summary>
    [ComVisible(false)]
    internal static class InfoManager
    {
        /// <summary>
        /// Whether the BPA host is installed (its key exists under HKLM).
        /// </summary>
        public static bool IsBPA
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\AutoMate\" + AmPluginComponent.BPARegistryPath))
                    return key != null;
            }
        }
    }
}
