using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Enumerates the types of activity this is.
	/// </summary>
	[ComVisible(false)]
	public enum ActivityType
	{
		/// <include file='../Core/AutoMate.xml' path='AutoMate/Core/ActionInfo/ActivityType/Default'/>
		Default,
		/// <include file='../Core/AutoMate.xml' path='AutoMate/Core/ActionInfo/ActivityType/Looping'/>
		Looping,
		/// <include file='../Core/AutoMate.xml' path='AutoMate/Core/ActionInfo/ActivityType/Conditional'/>
		Conditional,
		/// <include file='../Core/AutoMate.xml' path='AutoMate/Core/ActionInfo/ActivityType/Standalone'/>
		Standalone,
		/// <summary>
		/// The start of a block, such as an if, while or try.
		/// </summary>
		BlockStarter,
		/// <summary>
		/// The end of block, such as endif or endwhile.
		/// </summary>
		BlockCloser
	}
}
