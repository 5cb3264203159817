using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Indicates the product that an action is being used in.
	/// </summary>
    [ComVisible(false)]
    [Flags] public enum AppSuite
    {
        /// <summary>
        /// An action executing in the AutoMate product
        /// </summary>
        AutoMate = 1,

        /// <summary>
        /// An action executing in the BPA Agent product
        /// </summary>
        BPA = 2
    }
}
