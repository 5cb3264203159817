using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Specifies the type of variable used when evaluating a variable.
    /// </summary>
    [ComVisible(false)]
    public enum VariableType
    {
        /// <summary>
        /// Automatically determines how to set the variable. "a" would be considered text, "3"
        /// would be considered a number.
        /// </summary>
        Automatic = 0,

        /// <summary>
        /// Specifies that the variable is to be a number. If the supplied value cannot be processed
        /// as a number, an error is generated.
        /// </summary>
        Number = 1,

        /// <summary>
        /// Specifies that the variable is to be text.
        /// </summary>
        Text = 2
    }
}
