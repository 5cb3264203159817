using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// IDataBinder interface is used by a databinder to load an activity from an aml
    /// and save an activity into an aml.
    /// </summary>
    [ComVisible(false)]
    public interface IDataBinder
    {
        /// <summary>
        /// The custom description of the action.
        /// </summary>
        string CustomDescription { get; set; }

        /// <summary>
        /// Loads an activity with the contents of an AML param substring
        /// </summary>
        /// <param name="param">AUtoMate language parameter substring</param>
        /// <param name="context">Context in which to load the activity</param>
        /// <exception cref="AMLException">Related AMLException with more information.</exception>
        void Load(AmlParam param, IContext context);

        /// <summary>
        /// Saves an activity into an AML param substring
        /// </summary>
        /// <param name="param">AUtoMate language parameter substring</param>
        /// <param name="context">Context in which to load the activity</param>
        /// <exception cref="AMLException">Related AMLException with more information.</exception>
        void Save(AmlParam param, IContext context);
    }
}
