using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// The context that the activity uses to load, save data and run as well as
    /// request resources from AM-FC proper.
    /// </summary>
    [ComVisible(false)]
    public interface IGuiContext : IContext
    {
        /// <summary>
        /// Brings up the basic editor form window.
        /// </summary>
        /// <param name="initialScript">The initial script. This is the AML content of the plugin
        /// at the point where the form is requested</param>
        /// <returns>New parameters to be used for the plugin on next save.</returns>
        /// <exception cref="AutoMateException">If the basic editor cannot be displayed.</exception>
        string EditBasic(string initialScript);

        /// <summary>
        /// Requests a random String/ID for an instance representing a component of this task.
        /// </summary>
        /// <param name="taskName">Name of the task</param>
        /// <returns>Managed ID for the task</returns>
        /// <exception cref="AmActionException">If the managed ID cannot be generated</exception>
        string GetManagedTaskId(string taskName);
    }
}
