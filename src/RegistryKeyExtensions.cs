namespace AutoMate.Plugins
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public static class RegistryKeyExtensions
    {
        /// <summary>
        /// This extension was created so that an evaluation does not have to be made 
        /// to see whether nor not a null return value is intentional.
        /// 
        /// http://stackoverflow.com/questions/9390/detect-explicitly-null-property-values-in-a-clr-registry-entry
        /// </summary>
        public static object GetDefaultValue(this Microsoft.Win32.RegistryKey key, string regPath)
        {
            using (Microsoft.Win32.RegistryKey subkey = key.OpenSubKey(regPath))
            {
                if (subkey == null)
                    return null;

                return subkey.GetValue(null);
            }
        }
    }
}
