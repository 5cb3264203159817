using System.Runtime.InteropServices;
using AutoMate.Resources.Plugins;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Thrown when a step names no action or activity of the plugin.
    /// </summary>
    [ComVisible(false)]
    public class ActionNotSupportedException : AutoMateException
    {
        /// <summary>
        /// Creates the exception with the standard code and message.
        /// </summary>
        public ActionNotSupportedException()
            : base((int)AmStandardError.ActionNotSupported, R.ActionNotSupported)
        {
        }
    }
}
