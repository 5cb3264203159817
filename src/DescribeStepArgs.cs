using System.Runtime.InteropServices;
using System.Text;

namespace AutoMate.Plugins
{
    /// <summary>
    /// The arguments of <see cref="ActivityInfo.DescribeStep"/>.
    /// </summary>
    [ComVisible(false)]
    public class DescribeStepArgs
    {
        /// <summary>Receives the description of the step.</summary>
        public StringBuilder Builder { get; set; }

        /// <summary>The parameters of the step.</summary>
        public AmlParam Parameters { get; set; }

        /// <summary>The activity's binder, loaded from the parameters; <c>null</c> without one.</summary>
        public IDataBinder Binder { get; set; }
    }
}
