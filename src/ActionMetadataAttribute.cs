using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Describes an action to the host: its title, keywords, help and license.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [ComVisible(false)]
    public sealed class ActionMetadataAttribute : ResourcedAttribute
    {
        /// <summary>
        /// Creates the metadata; an action needs both licenses unless it says otherwise.
        /// </summary>
        public ActionMetadataAttribute()
        {
            LicenseNeeded = LicenseType.Pro | LicenseType.Premium;
        }

        /// <summary>The title of the action (a resource key with a resource class).</summary>
        public string TitleResource { get; set; }

        /// <summary>Comma-separated keywords for help searching (a resource key with a resource class).</summary>
        public string KeywordsResource { get; set; }

        /// <summary>The help context id of the action.</summary>
        public int HelpId { get; set; }

        /// <summary>The help hyperlink of the action.</summary>
        public string HelpUrl { get; set; }

        /// <summary>The licenses under which the action may be used.</summary>
        public LicenseType LicenseNeeded { get; set; }
    }
}
