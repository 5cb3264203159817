using System;
using System.Collections.Generic;
using Accessibility;
using Microsoft.Win32;
using AutoMate.Utilities.WinApi;

namespace AutoMate.Plugins.ActiveAccessibility
{
    /// <summary>
    /// Object in the accessibility storage system
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AAObject
    {
        private IntPtr _wnd;
        private IAccessible _iacc;
        private int _childId;

        internal AAObject(IAccessible iacc, int childId, IntPtr hwnd)
        {
            if (iacc == null)
                throw new ArgumentNullException();

            if (childId != 0)
            {
                object dw = null;
                try
                {
                    if ((dw = iacc.get_accChild(childId)) != null)
                    {
                        iacc = (IAccessible)dw; // changes iacc
                        childId = 0;
                    }
                }
                catch (Exception) { }
            }

            _iacc = iacc;
            _childId = childId;
            _wnd = hwnd;
        }

        /// <summary>
        /// Creates a <c>AAObject</c> from a point.
        /// </summary>
        public static AAObject FromPoint(int x, int y)
        {
            IAccessible iaout;
            object child;

            POINT pt = new POINT(x, y);

            IntPtr result = Api.AccessibleObjectFromPoint(pt, out iaout, out child);
            if (result != IntPtr.Zero)
                return null;

            // AccessibleObjectFromPoint seems to always return NULL for hwnd...
            IntPtr hwnd = Api.GetWindowFromPoint(pt);

            return new AAObject(iaout, (child == null) ? 0 : (int)child, hwnd);
        }

        /// <summary>
        /// Creates a <c>AAObject</c> from the client area of the given window.
        /// </summary>
        public static AAObject FromClient(IntPtr hwnd)
        {
            object ob = null;
            if (Api.AccessibleObjectFromWindow(hwnd, OBJID.CLIENT,
                ref Api.IID_IAccessible, ref ob) != Api.S_OK)
            {
                return null;
            }

            return new AAObject((IAccessible)ob, 0, Api.GetClosestParent(hwnd));
        }

        /// <summary>
        /// Creates a <c>AAObject</c> and gets hwnd from the given window.
        /// </summary>
        public static AAObject FromWindow(IntPtr hwnd)
        {
            object ob = null;
            if (Api.AccessibleObjectFromWindow(hwnd, OBJID.WINDOW, ref Api.IID_IAccessible, ref ob) != Api.S_OK)
            {
                return null;
            }

            return new AAObject((IAccessible)ob, 0, Api.GetClosestParent(hwnd));
        }

        /// <summary>
        /// Gets the window handle of this object.
        /// </summary>
        public IntPtr WindowHandle
        {
            get { return _wnd; }
            private set { _wnd = value; }
        }

        /// <summary>
        /// Gets the class name of the logical window the accessible object owns.
        /// </summary>
        /// <returns>The class name of the logical window the accessible object owns.</returns>
        public string GetWindowClass()
        {
            if (WindowHandle == IntPtr.Zero)
                return null;

            return Windows.GetWindowClassW(WindowHandle);
        }

        /// <summary>
        /// Gets the caption of the logical window associated with the accessible object.
        /// </summary>
        /// <returns>A string representing the logical window caption.</returns>
        public string GetWindowTitle()
        {
            if (WindowHandle == IntPtr.Zero)
                return null;

            return Windows.GetWindowTextW(WindowHandle);
        }

        /// <summary>
        /// Gets a string that represents the maps name of the role of the object.
        /// </summary>
        /// <returns>The maps name of the role.</returns>
        public string GetMapString()
        {
            return GetMapString(Role); // use the ROLE
        }

        /// <summary>
        /// Gets a string that represents the maps name of the supplied role value.
        /// </summary>
        public static string GetMapString(ROLE role)
        {
            var mapString = role.ToString(); // make a sane default

            EnumExtensions.EnumEnums(typeof(ROLE), delegate(object obj, System.Reflection.FieldInfo fieldInfo)
                                                       {
                                                           if ((ROLE) obj == role)
                                                           {
                                                               var attributes = (RoleAttribute[]) fieldInfo.GetCustomAttributes(typeof (RoleAttribute), false);
                                                               mapString = attributes[0].Parameter;
                                                               return false;
                                                           }
                                                           return true;
                                                       });

            return mapString;
        }

        /// <summary>
        /// Gets whether the accessible object is checked.
        /// </summary>
        public bool IsChecked
        {
            get { return ((this.State & STATE.SYSTEM_CHECKED) != 0); }
        }

        /// <summary>
        /// Gets whether the accessible object is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return ((this.State & STATE.SYSTEM_SELECTED) != 0); }
        }

        /// <summary>
        /// Performs the default action associated with the object.
        /// </summary>
        public void DoDefaultAction()
        {
            this.IAcc.accDoDefaultAction(ChildId);
        }

        /// <summary>
        /// Adds the item to the selection.
        /// </summary>
        public void Select()
        {
            Select(true);
        }

        /// <summary>
        /// Adds the item to the selection.
        /// </summary>
        /// <param name="isExclusive">Whether other items should be deselected.</param>
        public void Select(bool isExclusive)
        {
            SELFLAG flags = (isExclusive ? SELFLAG.TAKESELECTION : SELFLAG.ADDSELECTION);

            this.IAcc.accSelect((int)flags, ChildId);
        }

        /// <summary>
        /// Gets the window class name of the parent window.
        /// </summary>
        public string GetObjectClass()
        {
            IntPtr wnd = IntPtr.Zero;
            if (Api.WindowFromAccessibleObject(IAcc, ref wnd) != Api.S_OK)
                return null;

            return Windows.GetWindowClassW(wnd);
        }

        /// <summary>
        /// Gets a list of visible child accessible objects.
        /// </summary>
        public AAObjectList GetVisibleChildren()
        {
            return new AAObjectList(this, true);
        }

        /// <summary>
        /// Gets the underlying handle of this AAObject's IAccessible representation.
        /// </summary>
        /// <remarks>
        /// Sometimes WindowHandle is not the same as the hWnd reference made by the IAccessible,
        /// so use this when you really need the underlying hWnd.
        /// </remarks>
        public IntPtr AccWindowHandle
        {
            get
            {
	            var hWnd = IntPtr.Zero;
	            return Api.WindowFromAccessibleObject(IAcc, ref hWnd) != Api.S_OK ? IntPtr.Zero : hWnd;
            }
        }

        private mshtml.IHTMLElement GetHtmlElement()
        {
            var sp = (Api.IServiceProvider)IAcc;
            object ppvObject;
            mshtml.IHTMLElement e = null;

            try
            {
                if (sp.QueryService(ref Api.IID_IHTMLElement, ref Api.IID_IHTMLElement, out ppvObject) >= Api.S_OK) 
                    e = ppvObject as mshtml.IHTMLElement;
            }
            catch
            {
                e = null;
            }

            return e;
        }

        /// <summary>
        /// Gets whether the object returns 'Text' through the Value accessor
        /// </summary>
        public bool GetsTextFromValue()
        {
            return this.Role == ROLE.SYSTEM_COMBOBOX || 
                   this.Role == ROLE.SYSTEM_TITLEBAR ||
                   this.Role == ROLE.SYSTEM_TEXT ||
                   this.Role == ROLE.SYSTEM_STATICTEXT ||
                   this.Role == ROLE.SYSTEM_IPADDRESS;
        }

        /// <summary>
        /// Gets the items text. (Defaults to auto textsource)
        /// </summary>
        public string GetText()
        {
            return GetText(TextSource.Auto);
        }

        /// <summary>
        /// Gets the items text using the supplied text source.
        /// </summary>
        public string GetText(TextSource source)
        {
            if (source == TextSource.Auto)
            {
                var element = GetHtmlElement();
                if (element != null)
                   return element.innerText;

                return GetsTextFromValue() ? this.Value : this.Name;
            }
            
            if (source == TextSource.Value)
                return this.Value;

            return this.Name; // incase we have somehow another option
        }

        /// <summary>
        /// Sets the items text.
        /// </summary>
        public void SetText(string text)
        {
            var element = GetHtmlElement();
            if (element != null)
                element.innerText = text;
            else
                this.Value = text;
        }

        /// <summary>
        /// Gets the Name of the accessible object.
        /// </summary>
        public string Name
        {
            get
            {
                try
                {
                    var element = GetHtmlElement();
                    if (element != null)
                    {
                        if (!String.IsNullOrEmpty(element.innerText)) return element.innerText;
                        if (element.getAttribute("name", 0) != null) return element.getAttribute("name", 0);
                    }

                    return IAcc.get_accName(ChildId) as String;
                }
                catch
                {
                    return null;
                }
            }
        }

        private string GetCompositeValue()
        {
            string value = null;

	        try
	        {
				value = IAcc.get_accValue(ChildId) as String;
	        }
	        catch
	        {
	        }
            
            if (String.IsNullOrEmpty(value) && (string.Equals(GetObjectClass(), "Internet Explorer_Server")))
            {
                try
                {
                    var element = GetHtmlElement();

                    if (element != null)
                        value = element.getAttribute("value", 0);
                }
                catch
                {}
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the Value of the accessible object.
        /// </summary>
        public string Value
        {
            get
            {
                return GetCompositeValue();
            }
            set
            {
                var element = GetHtmlElement();
                if (element != null)
                {
                   element.setAttribute("value", value, 1);
                }
                else
                {
                    IAcc.set_accValue(ChildId, value);
                }
            }
        }

        /// <summary>
        /// Gets the Description of the accessible object.
        /// </summary>
        public string Description
        {
            get 
            {
                try
                {
                    return this.IAcc.get_accDescription(this.ChildId);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the parent of the accessible object.
        /// </summary>
        public AAObject Parent
        {
            get
            {
                try
                {
                    if (this.ChildId != 0)
                        return new AAObject(this.IAcc, 0, this.WindowHandle);

                    var parent = this.IAcc.accParent as IAccessible;
                    return (parent != null) ? new AAObject(parent, 0, this.WindowHandle) : null;
                }
                catch
                {
                    return null;
                }
            }

        }

        /// <summary>
        /// Gets the role description of the accessible object.
        /// </summary>
        public ROLE Role
        {
            get
            {
                int roleint = -1;
                try
                {
                    object role = IAcc.get_accRole(ChildId);
                    roleint = (int)Convert.ChangeType(role, typeof(int));
                }
                catch { }
                return (ROLE)roleint;
            }
        }

        /// <summary>
        /// Gets the state of the accessible object.
        /// </summary>
        public STATE State
        {
            get
            {
                try
                {
                    return (STATE)IAcc.get_accState(ChildId);
                }
                catch
                {
                    return STATE.NONE;
                }
            }
        }

        /// <summary>
        /// Gets the center position of the accessible object.
        /// </summary>
        public POINT Center
        {
            get
            {
                var rc = this.GetBounds();

                return new POINT(rc.left + ((rc.right - rc.left) / 2), 
                    rc.top + ((rc.bottom - rc.top) / 2));
            }
        }

        /// <summary>
        /// Gets the position of the accessible object in the client window.
        /// </summary>
        public POINT Position
        {
            get
            {
                int x = 0, y = 0, width = 0, height = 0;
                try
                {
                    this.IAcc.accLocation(out x, out y, out width, out height, ChildId);
                }
                catch
                {
                    return new POINT();
                }

                var point = new POINT(x, y);
                Windows.ScreenToClient(WindowHandle, ref point);

                return point;
            }
        }

        /// <summary>
        /// Gets a list of child accessible objects.
        /// </summary>
        public AAObjectList Children
        {
            get { return new AAObjectList(this, false); }
        }

        /// <summary>
        /// Gets whether the accessible object is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                STATE state = this.State;
                return ((state & STATE.SYSTEM_INVISIBLE) == 0 && (state & STATE.SYSTEM_OFFSCREEN) == 0);
            }
        }

        /// <summary>
        /// Gets whether the accessible object is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return ((this.State & STATE.SYSTEM_EXPANDED) != 0); }
        }

        /// <summary>
        /// Gets the bounding rectangle for the accessible object in client coordinates.
        /// </summary>
        /// <returns>A rectangle in client coordinates.</returns>
        public RECT GetBounds()
        {
            int left, top, width, height;

            this.IAcc.accLocation(out left, out top, out width, out height, ChildId);
            return new RECT(left, top, left + width, top + height);
        }

        internal IAccessible IAcc
        {
            get { return _iacc; }
            set { _iacc = value; }
        }

        /// <summary>
        /// Should only be used internally.
        /// </summary>
        internal int ChildId
        {
            get { return _childId; }
            set { _childId = value; }
        }

        #region Generated Code

        public override bool Equals(object obj)
        {
            var o = obj as AAObject;

            if (o == null) 
                return false;

            if (IAcc == null) 
                return (o.IAcc == null);

            return IAcc.Equals(o.IAcc) && ChildId == o.ChildId;
        }

        public override int GetHashCode()
        {
            return (IAcc == null ? 0 : IAcc.GetHashCode()) ^ ChildId;
        }

        #endregion

        #region ListView Extensions

        public IEnumerable<string> ColumnNames
        {
            get
            {
                var hWnd = AccWindowHandle;
                var columnnames = new List<string>();

                if (hWnd != IntPtr.Zero)
                {
                    var headerHandle = Api.SendMessage(hWnd, 0x101F, IntPtr.Zero, IntPtr.Zero);
                    var acc = AAObject.FromClient(headerHandle);
                    var ci = new Api.PropVariant { variantType = 3 };

                    var numColumns = (int) Api.SendMessage(headerHandle, 0x1200, IntPtr.Zero, IntPtr.Zero);
                    for (var i = 0; i < numColumns; i++)
                    {
                        ci.longValue = i+1;
                        string name = null;
                        try
                        {
                            name = acc.IAcc.get_accName(i+1);
                        }
                        catch
                        {}
                        columnnames.Add(name ?? String.Empty);
                    }
                }
                return columnnames;
            }
        }

        public string GetItemText(int row, int column)
        {
            var hWnd = AccWindowHandle;
            string itemText = null;

            uint iProcessID;
            Api.GetWindowThreadProcessId(hWnd, out iProcessID);

            Api.LVITEM item = new Api.LVITEM();
            int size = System.Runtime.InteropServices.Marshal.SizeOf(item);

            IntPtr itemPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);

            byte[] buffer = new byte[size];

            int textSize = 1024;
            IntPtr textPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(textSize);

            if (itemPtr == System.IntPtr.Zero || textPtr == System.IntPtr.Zero)
                return null;

            IntPtr appMem = System.IntPtr.Zero;
            IntPtr appTextMem = System.IntPtr.Zero;
            IntPtr process = System.IntPtr.Zero;

            process = Api.OpenProcess(0x0438, false, iProcessID);

            try
            {
                if (process != System.IntPtr.Zero)
                {
                    appMem = Api.VirtualAllocEx(
                        process,
                        System.IntPtr.Zero,
                        (uint)System.Runtime.InteropServices.Marshal.SizeOf(item),
                        0x00001000,
                        0x0004);

                    if (appMem != System.IntPtr.Zero)
                    {
                        appTextMem = Api.VirtualAllocEx(
                            process,
                            System.IntPtr.Zero,
                            (uint)textSize,
                            0x00001000,
                            0x0004);

                        if (appTextMem != System.IntPtr.Zero)
                        {
                            item.pszText = appTextMem;
                            item.iSubItem = column;
                            item.cchTextMax = 512;
                            System.Runtime.InteropServices.Marshal.StructureToPtr(item, itemPtr, false);
                            System.Runtime.InteropServices.Marshal.Copy(itemPtr, buffer, 0, size);
                            UIntPtr nc = new UIntPtr();
                            Api.WriteProcessMemory(
                                process,
                                appMem,
                                buffer,
                                (uint)size,
                                out nc);

                            Api.SendMessage(hWnd, 0x1073, row, appMem);

                            int nc2;
                            Api.ReadProcessMemory(
                                process,
                                appTextMem,
                                textPtr,
                                textSize,
                                out nc2);

                            itemText = System.Runtime.InteropServices.Marshal.PtrToStringAuto(textPtr);
                        }
                    }
                }
            }
            finally
            {
                if (itemPtr != System.IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(itemPtr);
                if (textPtr != System.IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(textPtr);
                if (appMem != System.IntPtr.Zero)
                    Api.VirtualFreeEx(
                        process,
                        appMem,
                        0,
                        0x00008000);

                if (appTextMem != System.IntPtr.Zero)
                    Api.VirtualFreeEx(
                        process,
                        appTextMem,
                        0,
                        0x00008000);

                if (process != System.IntPtr.Zero)
                    Api.CloseHandle(process);
            }

            return itemText;
        }

        #endregion
    }
}
