using System.Runtime.InteropServices;
using AutoMate.Plugins.ActiveAccessibility;

namespace AutoMate.Plugins.ActiveAccessibility
{
	/// <summary>
	/// Standard object identifiers used with Active Accessibility.
	/// </summary>
	[ComVisible(false)]
	internal enum OBJID : uint
	{
	    /// <summary>
	    /// An entire window
	    /// </summary>
        WINDOW = 0x00000000,

	    /// <summary>
	    /// The system menu
	    /// </summary>
        SYSMENU = 0xFFFFFFFF,

	    /// <summary>
	    /// The title bar
	    /// </summary>
        TITLEBAR = 0xFFFFFFFE,

	    /// <summary>
	    /// The menu bar
	    /// </summary>
        MENU = 0xFFFFFFFD,

	    /// <summary>
	    /// The client area
	    /// </summary>
        CLIENT = 0xFFFFFFFC,
		
	    /// <summary>
	    /// The vertical scroll bar
	    /// </summary>
        VSCROLL = 0xFFFFFFFB,

	    /// <summary>
	    /// The horizontal scroll bar
	    /// </summary>
        HSCROLL = 0xFFFFFFFA,

	    /// <summary>
	    /// The sizing grip
	    /// </summary>
        SIZEGRIP = 0xFFFFFFF9,

	    /// <summary>
	    /// The caret
	    /// </summary>
        CARET = 0xFFFFFFF8,

	    /// <summary>
	    /// The cursor
	    /// </summary>
        CURSOR = 0xFFFFFFF7,

	    /// <summary>
	    /// The alert
	    /// </summary>
        ALERT = 0xFFFFFFF6,

	    /// <summary>
	    /// The sound
	    /// </summary>
        SOUND = 0xFFFFFFF5
	}
}

namespace AutoMate.Plugins.ActiveAccessibility
{
	/// <summary>
	/// Monitors the progress of a finder search for an AAObject
	/// </summary>
	/// <remarks>
	/// It's recommended that the <code>UpdateProgress</code> method be called
	/// after one one individual object has been checked for a match.
	/// </remarks>
	[ComVisible(false)]
	public interface IFinderMonitor
	{
	    /// <summary>
	    /// Whether the search should be halted
	    /// </summary>
        bool AbortSearch { get;}
	    /// <summary>
	    /// Checks to see if the object is supported by the AAFinder
	    /// </summary>
	    /// <param name="obj">The MSAA object</param>
	    /// <returns>Whether the object is supported, in which case
	    /// the object may be examined for a match.</returns>
        bool IsObjectSupported(AAObject obj);
	    /// <summary>
	    /// Call this method periodically to indicate progress
	    /// </summary>
	    /// <remarks>It's recommended to call this function after
	    /// an individual object has been checked for a match.</remarks>
        void UpdateProgress();
	}
}
