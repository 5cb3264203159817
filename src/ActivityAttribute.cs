using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Marks an <see cref="ActivityInfo"/> class as an activity of an action.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [ComVisible(false)]
    public sealed class ActivityAttribute : Attribute
    {
        /// <summary>The id of the activity, its ACTIVITY value or its own tag.</summary>
        public string Id { get; set; }

        /// <summary>The kind of step the activity is.</summary>
        public ActivityType Type { get; set; }

        /// <summary>The <see cref="ActionInfo"/> class this activity belongs to.</summary>
        public Type BelongsTo { get; set; }

        /// <summary>The <see cref="IDataBinder"/> class that loads and saves the activity's parameters.</summary>
        public Type BinderType { get; set; }
    }
}
