/*
 * Class attribute that may appear several times on one class, each carrying a From and a To
 * string; the code here only stores the pair.
 */
using System;

namespace AutoMate.Plugins
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ParameterMapAttribute : Attribute
    {
        private string mFrom;
        public string From
        {
            get { return mFrom; }
            set { mFrom = value; }
        }

        private string mTo;
        public string To
        {
            get { return mTo; }
            set { mTo = value; }
        }
    }
}
