using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using AutoMate.Utilities;

namespace AutoMate.Plugins.ActiveAccessibility {
    /// <summary>
    /// Flags used when changing the focus or selection of an accessible object.
    /// </summary>
    [ComVisible(false)]
    internal enum SELFLAG {
        /// <summary>No change to the focus or the selection.</summary>
        NONE = 0,
        /// <summary>Set the focus to the referenced accessible. The accessible with the focus is not shown
        ///	as selected unless SELFLAG_TAKESELECTION is also set. The previously focused accessible becomes unfocused.
        ///	The previously focused accessible does not become selected, unless in the case where the same accessible can be
        ///	focused and selected and the application defines "selection follows focus".</summary>
        TAKEFOCUS = 1,
        /// <summary>
        ///	Select the accessible.
        /// </summary>
        TAKESELECTION = 2,
        /// <summary>
        ///	Extend the selection to the accessible.
        /// </summary>
        EXTENDSELECTION = 4,
        /// <summary>
        ///	Select the accessible. Add it to the set of selected accessibles.
        /// </summary>
        ADDSELECTION = 8,
        /// <summary>
        ///	Remove the accessible from the set of selected accessibles.
        /// </summary>
        REMOVESELECTION = 16,
    };

    /// <summary>The Role enumeration is the list of all the possible role flags that are 
    /// available in the IAccessible::obj/get_accRole function.</summary>
    [ComVisible(false)]
    public enum ROLE {
        /// <summary>Role = System TitleBar</summary>
        [Role(Parameter = "TitleBar")]
        SYSTEM_TITLEBAR = 0x1,
        /// <summary>Role = System MenuBar</summary>
        [Role(Parameter = "MenuBar")]
        SYSTEM_MENUBAR = 0x2,
        /// <summary>Role = System ScrollBar</summary>
        [Role(Parameter = "ScrollBar")]
        SYSTEM_SCROLLBAR = 0x3,
        /// <summary>Role = System Grip</summary>
        [Role(Parameter = "SpecialMousePointer")]
        SYSTEM_GRIP = 0x4,
        /// <summary>Role = System Sound</summary>
        [Role(Parameter = "SystemSound")]
        SYSTEM_SOUND = 0x5,
        /// <summary>Role = System Cursor</summary>
        [Role(Parameter = "SystemMousePointer")]
        SYSTEM_CURSOR = 0x6,
        /// <summary>Role = System Caret</summary>
        [Role(Parameter = "SystemCaret")]
        SYSTEM_CARET = 0x7,
        /// <summary>Role = System Alert</summary>
        [Role(Parameter = "Alert")]
        SYSTEM_ALERT = 0x8,
        /// <summary>Role = System Window</summary>
        [Role(Parameter = "WindowFrame")]
        SYSTEM_WINDOW = 0x9,
        /// <summary>Role = System Client</summary>
        [Role(Parameter = "ClientArea")]
        SYSTEM_CLIENT = 0xa,
        /// <summary>Role = System Menupopup</summary>
        [Role(Parameter = "Menu")]
        SYSTEM_MENUPOPUP = 0xb,
        /// <summary>Role = System Menuitem</summary>
        [Role(Parameter = "MenuItem")]
        SYSTEM_MENUITEM = 0xc,
        /// <summary>Role = System Tooltip</summary>
        [Role(Parameter = "ToolTip")]
        SYSTEM_TOOLTIP = 0xd,
        /// <summary>Role = System Application</summary>
        [Role(Parameter = "MainWindow")]
        SYSTEM_APPLICATION = 0xe,
        /// <summary>Role = System Document</summary>
        [Role(Parameter = "DocumentWindow")]
        SYSTEM_DOCUMENT = 0xf,
        /// <summary>Role = System Pane</summary>
        [Role(Parameter = "Pane")]
        SYSTEM_PANE = 0x10,
        /// <summary>Role = System Chart</summary>
        [Role(Parameter = "DataGraphicalImage")]
        SYSTEM_CHART = 0x11,
        /// <summary>Role = System Dialog</summary>
        [Role(Parameter = "DialogBox")]
        SYSTEM_DIALOG = 0x12,
        /// <summary>Role = System Border</summary>
        [Role(Parameter = "WindowBorder")]
        SYSTEM_BORDER = 0x13,
        /// <summary>Role = System Grouping</summary>
        [Role(Parameter = "GroupObject")]
        SYSTEM_GROUPING = 0x14,
        /// <summary>Role = System Separator</summary>
        [Role(Parameter = "Divider")]
        SYSTEM_SEPARATOR = 0x15,
        /// <summary>Role = System Toolbar</summary>
        [Role(Parameter = "ToolBar")]
        SYSTEM_TOOLBAR = 0x16,
        /// <summary>Role = System Statusbar</summary>
        [Role(Parameter = "StatusBar")]
        SYSTEM_STATUSBAR = 0x17,
        /// <summary>Role = System Table</summary>
        [Role(Parameter = "Table")]
        SYSTEM_TABLE = 0x18,
        /// <summary>Role = System Columnheader</summary>
        [Role(Parameter = "ColumnHeader")]
        SYSTEM_COLUMNHEADER = 0x19,
        /// <summary>Role = System Rowheader</summary>
        [Role(Parameter = "RowHeader")]
        SYSTEM_ROWHEADER = 0x1a,
        /// <summary>Role = System Column</summary>
        [Role(Parameter = "ColumnOfCells")]
        SYSTEM_COLUMN = 0x1b,
        /// <summary>Role = System Row</summary>
        [Role(Parameter = "Row")]
        SYSTEM_ROW = 0x1c,
        /// <summary>Role = System Cell</summary>
        [Role(Parameter = "CellWithinATable")]
        SYSTEM_CELL = 0x1d,
        /// <summary>Role = System Link</summary>
        [Role(Parameter = "Link")]
        SYSTEM_LINK = 0x1e,
        /// <summary>Role = System HelpBalloon</summary>
        [Role(Parameter = "HelpBalloon")]
        SYSTEM_HELPBALLOON = 0x1f,
        /// <summary>Role = System Character</summary>
        [Role(Parameter = "GraphicObject")]
        SYSTEM_CHARACTER = 0x20,
        /// <summary>Role = List</summary>
        [Role(Parameter = "List")]
        SYSTEM_LIST = 0x21,
        /// <summary>Role = List Item</summary>
        [Role(Parameter = "ListItem")]
        SYSTEM_LISTITEM = 0x22,
        /// <summary>Role = Outline</summary>
        [Role(Parameter = "TreeStructure")]
        SYSTEM_OUTLINE = 0x23,
        /// <summary>Role = Outline Item</summary>
        [Role(Parameter = "OutlineItem")]
        SYSTEM_OUTLINEITEM = 0x24,
        /// <summary>Role = Page Tab</summary>
        [Role(Parameter = "PageTab")]
        SYSTEM_PAGETAB = 0x25,
        /// <summary>Role = Property Page</summary>
        [Role(Parameter = "PropertySheet")]
        SYSTEM_PROPERTYPAGE = 0x26,
        /// <summary>Role = System Indicator</summary>
        [Role(Parameter = "Indicator")]
        SYSTEM_INDICATOR = 0x27,
        /// <summary>Role = Picture</summary>
        [Role(Parameter = "Picture")]
        SYSTEM_GRAPHIC = 0x28,
        /// <summary>Role = Static Text</summary>
        [Role(Parameter = "ReadOnlyText")]
        SYSTEM_STATICTEXT = 0x29,
        /// <summary>Role = Text</summary>
        [Role(Parameter = "SelectableText")]
        SYSTEM_TEXT = 0x2a,
        /// <summary>Role = Push Button</summary>
        [Role(Parameter = "PushButton")]
        SYSTEM_PUSHBUTTON = 0x2b,
        /// <summary>Role = Check Button</summary>
        [Role(Parameter = "CheckBox")]
        SYSTEM_CHECKBUTTON = 0x2c,
        /// <summary>Role = Radio Button</summary>
        [Role(Parameter = "RadioButton")]
        SYSTEM_RADIOBUTTON = 0x2d,
        /// <summary>Role = Combo Box</summary>
        [Role(Parameter = "ComboBox")]
        SYSTEM_COMBOBOX = 0x2e,
        /// <summary>Role = Drop List</summary>
        [Role(Parameter = "DropDownListBox")]
        SYSTEM_DROPLIST = 0x2f,
        /// <summary>Role = Progress Bar</summary>
        [Role(Parameter = "ProgressBar")]
        SYSTEM_PROGRESSBAR = 0x30,
        /// <summary>Role = Dial</summary>
        [Role(Parameter = "Dial")]
        SYSTEM_DIAL = 0x31,
        /// <summary>Role = Hotkey Field</summary>
        [Role(Parameter = "HotKeyField")]
        SYSTEM_HOTKEYFIELD = 0x32,
        /// <summary>Role = Slider</summary>
        [Role(Parameter = "Slider")]
        SYSTEM_SLIDER = 0x33,
        /// <summary>Role = Spin Button</summary>
        [Role(Parameter = "SpinBox")]
        SYSTEM_SPINBUTTON = 0x34,
        /// <summary>Role = Diagram</summary>
        [Role(Parameter = "DiagramData")]
        SYSTEM_DIAGRAM = 0x35,
        /// <summary>Role = Animation</summary>
        [Role(Parameter = "AnimationControl")]
        SYSTEM_ANIMATION = 0x36,
        /// <summary>Role = Equation</summary>
        [Role(Parameter = "MathematicalEquation")]
        SYSTEM_EQUATION = 0x37,
        /// <summary>Role = Button Drop Down</summary>
        [Role(Parameter = "DropDownListButton")]
        SYSTEM_BUTTONDROPDOWN = 0x38,
        /// <summary>Role = Button Menu</summary>
        [Role(Parameter = "DropDownMenuButton")]
        SYSTEM_BUTTONMENU = 0x39,
        /// <summary>Role = Button Drop Down Grid</summary>
        [Role(Parameter = "DropDownGridButton")]
        SYSTEM_BUTTONDROPDOWNGRID = 0x3a,
        /// <summary>Role = Whitespace</summary>
        [Role(Parameter = "BlankSpace")]
        SYSTEM_WHITESPACE = 0x3b,
        /// <summary>Role = Page Tab List</summary>
        [Role(Parameter = "PageTabList")]
        SYSTEM_PAGETABLIST = 0x3c,
        /// <summary>Role = Clock</summary>
        [Role(Parameter = "Clock")]
        SYSTEM_CLOCK = 0x3d,
        /// <summary>Role = Split Button</summary>
        [Role(Parameter = "SplitButton")]
        SYSTEM_SPLITBUTTON = 0x3e,
        /// <summary>Role = IP Address</summary>
        [Role(Parameter = "IpAddress")]
        SYSTEM_IPADDRESS = 0x3f,
        /// <summary>Role = Outline Button</summary>
        [Role(Parameter = "OutlineButton")]
        SYSTEM_OUTLINEBUTTON = 0x40,
    }

    /// <summary>The STATE enumeration flags are all the possible values for the STATE flags
    /// for an object.  Objects can have multiple states ONLY when they are of different STATE categories.
    /// See (MS SDK) OLEACC.H for a complete breakdown of roles and states.
    /// </summary>
    [Flags]
    //	bitwise
    [ComVisible(false)]
    public enum STATE {
        /// <summary>STATE = Unavailable</summary>
        SYSTEM_UNAVAILABLE = 0x00000001,   // Disabled
        /// <summary>STATE = Selected</summary>
        SYSTEM_SELECTED = 0x00000002,
        /// <summary>STATE = Focused</summary>
        SYSTEM_FOCUSED = 0x00000004,
        /// <summary>STATE = Pressed</summary>
        SYSTEM_PRESSED = 0x00000008,
        /// <summary>STATE = Checked</summary>
        SYSTEM_CHECKED = 0x00000010,
        /// <summary>STATE = Mixed</summary>
        SYSTEM_MIXED = 0x00000020,         // 3-state checkbox or toolbar button
        /// <summary>STATE = Indeteminate</summary>
        SYSTEM_INDETERMINATE = 0x00000020,
        /// <summary>STATE = ReadOnly</summary>
        SYSTEM_READONLY = 0x00000040,
        /// <summary>STATE = HotTracked</summary>
        SYSTEM_HOTTRACKED = 0x00000080,
        /// <summary>STATE = Default</summary>
        SYSTEM_DEFAULT = 0x00000100,
        /// <summary>STATE = Expanded</summary>
        SYSTEM_EXPANDED = 0x00000200,
        /// <summary>STATE = Collapsed</summary>
        SYSTEM_COLLAPSED = 0x00000400,
        /// <summary>STATE = Busy</summary>
        SYSTEM_BUSY = 0x00000800,
        /// <summary>STATE = Floating</summary>
        SYSTEM_FLOATING = 0x00001000,
        /// <summary>STATE = Marqeued</summary>
        SYSTEM_MARQUEED = 0x00002000,
        /// <summary>STATE = Animated</summary>
        SYSTEM_ANIMATED = 0x00004000,
        /// <summary>STATE = Invisible</summary>
        SYSTEM_INVISIBLE = 0x00008000,
        /// <summary>STATE = OffScreen</summary>
        SYSTEM_OFFSCREEN = 0x00010000,
        /// <summary>STATE = Sizeable?</summary>
        SYSTEM_SIZEABLE = 0x00020000,
        /// <summary>STATE = Moveable</summary>
        SYSTEM_MOVEABLE = 0x00040000,
        /// <summary>STATE = SelfVoicing</summary>
        SYSTEM_SELFVOICING = 0x00080000,
        /// <summary>STATE = Focusable</summary>
        SYSTEM_FOCUSABLE = 0x00100000,
        /// <summary>STATE = Selectable</summary>
        SYSTEM_SELECTABLE = 0x00200000,
        /// <summary>STATE = Linked</summary>
        SYSTEM_LINKED = 0x00400000,
        /// <summary>STATE = Traversed</summary>
        SYSTEM_TRAVERSED = 0x00800000,
        /// <summary>STATE = MultiSelectable</summary>
        SYSTEM_MULTISELECTABLE = 0x01000000,
        /// <summary>STATE = ExtendedSelectable</summary>
        SYSTEM_EXTSELECTABLE = 0x02000000,
        /// <summary>STATE = Alert Low</summary>
        SYSTEM_ALERT_LOW = 0x04000000,
        /// <summary>STATE = Alert Medium</summary>
        SYSTEM_ALERT_MEDIUM = 0x08000000,
        /// <summary>STATE = Alert High</summary>
        SYSTEM_ALERT_HIGH = 0x10000000,
        /// <summary>STATE = Protected</summary>
        SYSTEM_PROTECTED = 0x20000000,
        /// <summary>STATE = HasPopup</summary>
        SYSTEM_HAS_POPUP = 0x40000000,
        /// <summary>STATE = Valid?</summary>
        SYSTEM_VALID = 0x7fffffff,
    }

    /// <summary>Flags for the type of text output.</summary>
    [Flags]
    //	bitwise
    public enum TextSource {
        /// <summary>Automatic choice.</summary>
        Auto,
        /// <summary>Name text, also known as internal text.</summary>
        Name,
        /// <summary>Value text.</summary>
        Value
    };
}
