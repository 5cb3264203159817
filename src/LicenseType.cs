using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	[ComVisible(false)]
	[Flags]
	public enum LicenseType
	{
		/// <summary>
		/// Pro license type.
		/// </summary>
		Pro = 1,
		/// <summary>
		/// Premium license type.
		/// </summary>
		Premium = 2
	}
}
