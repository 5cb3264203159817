using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Describes an activity to the host: its label, title, category, keywords and suites.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [ComVisible(false)]
    public sealed class ActivityMetadataAttribute : ResourcedAttribute
    {
        /// <summary>
        /// Creates the metadata; an activity runs in both suites unless it says otherwise.
        /// </summary>
        public ActivityMetadataAttribute()
        {
            SupportedSuite = AppSuite.AutoMate | AppSuite.BPA;
        }

        /// <summary>The label of the activity in the host's lists (a resource key with a resource class).</summary>
        public string LabelResource { get; set; }

        /// <summary>The title of the activity (a resource key with a resource class).</summary>
        public string TitleResource { get; set; }

        /// <summary>The category of the activity (a resource key with a resource class).</summary>
        public string CategoryResource { get; set; }

        /// <summary>Comma-separated keywords for help searching (a resource key with a resource class).</summary>
        public string KeywordsResource { get; set; }

        /// <summary>The suites that host this activity.</summary>
        public AppSuite SupportedSuite { get; set; }
    }
}
