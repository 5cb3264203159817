using System;
using System.Text;
using System.Reflection;

namespace AutoMate.Plugins
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
	public sealed class EnumMarkupAttribute : ResourcedAttribute
	{
        private const string EnumLabelPrefix = "EnumLabel";
		
		private bool mHideFromLists = false;

        private string mLabel = null;
        private string mLabelResource = null;
        private string mParameter = null;

        /// <summary>
        /// If this is an enumerated type loaded into a custom ComboBox,
        /// should the selection not appear in the list?
        /// 
        /// The parameter is still valid.
        /// </summary>
		public bool HideFromLists
		{
			get { return mHideFromLists; }
			set { mHideFromLists = value; }
		}

        /// <summary>
        /// The label is constant, or
        /// </summary>
        public string Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }

        /// <summary>
        /// Use a resource string tied to a resource class.
        /// </summary>
        public string LabelResource
        {
            get { return mLabelResource; }
            set { mLabelResource = value; }
        }
        
        public string Parameter
        {
            get { return mParameter; }
            set { mParameter = value; }
        }

        public static string GetLabel(FieldInfo fi, EnumMarkupAttribute attr)
        {
            if (attr.ResourceClass == null)
                return attr.Label;
            string key = attr.LabelResource;
            if (key == null)
                key = EnumLabelPrefix + fi.Name;
            return attr.GetResourceString(key);
        }
	}
}
