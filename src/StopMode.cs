using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Enumerates the different ways a task can stop.
	/// </summary>
	[ComVisible(false)]
	public enum StopMode
	{
		/// <summary>
		/// Stop normally, indicating that the task was successful.
		/// </summary>
		Success = 0,
		/// <summary>
		/// Stop abnormally, indicating that the user aborted the task.
		/// </summary>
		Abort = 1,
		/// <summary>
		/// Stop abnormally, indicating that the task had an error.
		/// </summary>
		Error = 2
	}

}
