using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Tells how legacy markup of an activity is recognised.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [ComVisible(false)]
    public sealed class LegacyActivityAttribute : Attribute
    {
        /// <summary>The legacy tag of the activity's steps.</summary>
        public string ActionTag { get; set; }

        /// <summary>The legacy parameter whose value is the activity's id.</summary>
        public string Selector { get; set; }
    }
}
