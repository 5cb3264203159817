/*
 * Two attributes that hold serialization settings: one class attribute, at most once per class,
 * and one property attribute, at most once per property. Both only store values set where they are
 * applied.
 */
using System;

namespace AutoMate.Plugins
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class SerializableClassAttribute : Attribute
    {
        /// <summary>
        /// Stays null unless a value is given where the attribute is applied.
        /// </summary>
        private string mSerializationName = null;
        public string SerializationName
        {
            get { return mSerializationName; }
            set { mSerializationName = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class SerializablePropertyAttribute : Attribute
    {
        /// <summary>
        /// Starting values: no name, an empty-string default, and both SerializeWhen flags off.
        /// </summary>
        public SerializablePropertyAttribute()
        {
            SerializationName = null;
            DefaultValue = string.Empty;
            SerializeWhenEmpty = false;
            SerializeWhenDefault = false;
        }


        private string mSerializationName;
        public string SerializationName
        {
            get { return mSerializationName; }
            set { mSerializationName = value; }
        }

        /// <summary>
        /// Typed as object, so a default of any type can be assigned; it starts as an empty string,
        /// not null.
        /// </summary>
        private object mDefault;
        public object DefaultValue
        {
            get { return mDefault; }
            set { mDefault = value; }
        }

        private bool mWhenEmpty;
        public bool SerializeWhenEmpty
        {
            get { return mWhenEmpty; }
            set { mWhenEmpty = value; }
        }

        private bool mWhenDefault;
        public bool SerializeWhenDefault
        {
            get { return mWhenDefault; }
            set { mWhenDefault = value; }
        }
    }
}
