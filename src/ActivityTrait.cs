using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Provides a set of traits that an activity has, such as whether it 
	/// may require or requires elevation.
	/// </summary>
	[ComVisible(false)]
	[Flags]
	public enum ActivityTrait
	{
		/// <summary>
		/// Return  no traits
		/// </summary>
		None = 0,
		/// <summary>
		/// May require elevation, depending on what the activity is doing.
		/// </summary>
		MayRequireElevation = 1,
		/// <summary>
		/// Requires elevation in all cases.
		/// </summary>
		RequiresElevation = 2,
		/// <summary>
		/// Requires a logon session.
		/// </summary>
		RequiresLogonSession = 4
	}
}
