/*
 * A class-only, single-use attribute that holds four settable values: a string tag, a 16-bit error
 * mask (0–65535) and two Type references. All four start as null or zero, and this class does
 * nothing with them beyond storing them.
 */
using System;

namespace AutoMate.Plugins
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ActionAttribute : Attribute
    {
        private string _tag = null;
        private ushort _errorMask = 0;
        private Type _belongsTo = null;
        private Type _defaultActivity = null;

        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public ushort ErrorMask
        {
            get { return _errorMask; }
            set { _errorMask = value; }
        }

        public Type BelongsTo
        {
            get { return _belongsTo; }
            set { _belongsTo = value; }
        }

        public Type DefaultActivity
        {
            get { return _defaultActivity; }
            set { _defaultActivity = value; }
        }
    }
}
