using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Indicates the type of text written to the log.
	/// </summary>
	[ComVisible(false)]
	public enum LogType
	{
		/// <summary>
		/// Informative log - typically regarding things that the task side-effects should have done.
		/// </summary>
		Info = 0,
		/// <summary>
		/// Warning - typically for things the task side-effects could not do, but will not negatively
		/// impact the task.
		/// </summary>
		Warning = 1,
		/// <summary>
		/// Verbose log - equivalent to Info in the GUI editor, can be disabled if too large a volume.
		/// </summary>
		Verbose = 2,
		/// <summary>
		/// Error log - typically an abnormal task stop, for example an unhandled error or abort
		/// </summary>
		Error = 3
	}
}
