using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// An error of an action, with the code that the host reports for it.
    /// </summary>
    [ComVisible(false)]
    public class AutoMateException : Exception
    {
        /// <summary>
        /// Creates the exception with its code and message.
        /// </summary>
        /// <param name="code">The error code.</param>
        /// <param name="message">The error message.</param>
        public AutoMateException(int code, string message)
            : base(message)
        {
            Code = code;
        }

        /// <summary>The error code.</summary>
        public int Code { get; private set; }
    }
}
