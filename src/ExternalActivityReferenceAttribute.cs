using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Adds an activity class that belongs elsewhere to the action it is placed on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [ComVisible(false)]
    public sealed class ExternalActivityReferenceAttribute : ResourcedAttribute
    {
        /// <summary>The <see cref="ActivityInfo"/> class to add.</summary>
        public Type Type { get; set; }

        /// <summary>The id of the activity in this action; the activity's own id when <c>null</c>.</summary>
        public string Id { get; set; }

        /// <summary>The category of the activity in this action (a resource key with a resource class).</summary>
        public string CategoryResource { get; set; }
    }
}
