using System;
using System.Runtime.InteropServices;

namespace AutoMate.Utilities
{
    /// <summary>
    /// Gives an accessibility role the parameter name it has in markup.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    [ComVisible(false)]
    public sealed class RoleAttribute : Attribute
    {
        /// <summary>The parameter name of the role.</summary>
        public string Parameter { get; set; }
    }
}
