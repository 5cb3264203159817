/*
 * Builds a list of an accessible object's direct children once, at construction, and never changes
 * it afterwards. Count and enumeration only read this stored list.
 */
using System.Collections;
using System.Collections.Generic;
using Accessibility;

namespace AutoMate.Plugins.ActiveAccessibility
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AAObjectList : IEnumerable<AAObject>
    {
        private List<AAObject> _aaobjects;

        internal AAObjectList(AAObject parent, bool validOnly)
        {
            object[] items = null;
            int cc = 0;

            // if called on a child object, don't bother trying to get more children
            if (parent.ChildId == 0)
            {
                // The child count sizes the buffer that AccessibleChildren fills, and cc gets the
                // number of entries actually written.
                int count = parent.IAcc.accChildCount;
                items = new object[count];
                uint res = Api.AccessibleChildren(parent.IAcc, 0, count, items, out cc);
                // HRESULTs 0 and 1 (S_OK and S_FALSE) both keep the returned entries. Any other
                // code sets cc to 0, which yields an empty list.
                if (res != 0 && res != 1)
                    cc = 0;
            }

            Children = new List<AAObject>();

            if (items != null)
            {
                for (int i = 0; i < cc; i++)
                {
                    object item = items[i];
                    AAObject aao = null;

                    // An int entry is a child ID on the parent's IAccessible, and the AAObject
                    // constructor may swap in a full child object. Entries of any other type are
                    // skipped.
                    if (item is int)
                        aao = new AAObject(parent.IAcc, (int)item, parent.WindowHandle);
                    else if (item is IAccessible)
                        aao = new AAObject((IAccessible)item, 0, parent.WindowHandle);

                    if (aao != null)
                    {
                        // With validOnly set, invisible or offscreen children are left out.
                        if (validOnly && !aao.IsVisible)
                            continue;

                        Children.Add(aao);
                    }
                }
            }
        }

        private List<AAObject> Children
        {
            get { return _aaobjects; }
            set { _aaobjects = value; }
        }

        /// <summary>
        /// Gets the count of children
        /// </summary>
        public int Count
        {
            get { return Children.Count; }
        }

        public IEnumerator<AAObject> GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
