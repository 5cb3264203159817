using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Specifies the characteristics of a variable - whether it is read only, private, or a parameter.
	/// </summary>
	/// <remarks>
	/// A read-only variable may not be changed. 
	/// A private variable is a local variable.
	/// A variable may be either read-only and/or private.
	/// </remarks>
	[ComVisible(false)]
	[Flags]
	public enum VariableOptions
	{
		/// <summary>
		/// The variable is read only.
		/// </summary>
		ReadOnly    = 0x0001,
		/// <summary>
		/// The variable is private.
		/// </summary>
		Private     = 0x0002,
		/// <summary>
		/// The variable is a parameter.
		/// </summary>
		Parameter   = 0x0004
	}
}
