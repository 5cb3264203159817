using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Base of the attributes whose text properties name a resource key in a resource class.
    /// </summary>
    [ComVisible(false)]
    public abstract class ResourcedAttribute : Attribute
    {
        /// <summary>
        /// The generated resource class (with a public static ResourceManager) that holds the
        /// strings named by this attribute. Without one, the property values are the text itself.
        /// </summary>
        public Type ResourceClass { get; set; }

        /// <summary>
        /// Reads the named property of this attribute and resolves it through <see cref="ResourceClass"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property, for example "TitleResource".</param>
        /// <returns>The resourced string, the property value itself when there is no resource class,
        /// or <c>null</c> when the property is <c>null</c>.</returns>
        public string GetResourcedProperty(string propertyName)
        {
            string key = (string)GetType().GetProperty(propertyName).GetValue(this, null);
            if (key == null || ResourceClass == null)
                return key;

            return GetResourceString(key);
        }

        /// <summary>
        /// Reads a string from the resource manager of <see cref="ResourceClass"/>.
        /// </summary>
        /// <param name="key">The resource key.</param>
        protected string GetResourceString(string key)
        {
            PropertyInfo info = ResourceClass.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.Static);
            ResourceManager rm = (ResourceManager)info.GetValue(null, null);
            return rm.GetString(key);
        }
    }
}
