using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// A list of standard error codes that can be thrown by an activity.
    /// </summary>
    [ComVisible(false)]
    internal enum AmStandardError : int
    {
	    /// <summary>
	    /// Fallback - Should not use.
	    /// </summary>
        InvalidError = 0,

	    /// <summary>
	    /// Unexpected error - No known means of handling.
	    /// </summary>
        Unhandled = 4567,
		
	    /// <summary>
	    /// Session is in use by another instance of the activity.
	    /// </summary>
        SessionInUse = 7001,

	    /// <summary>
	    /// A file has not been found.
	    /// </summary>
        MissingFile = 7011,

	    /// <summary>
	    /// tried to use an unknown variable. 
	    /// </summary>
        VariableNotFound = 18002,
	    
        /// <summary>
	    /// general terminology, covers both evaluation and conversion errors 
	    /// </summary>
	    VariableUpdateFailed = 18003,
	    
        /// <summary>
        /// Variable name is already taken
        /// </summary>
	    VariableAlreadyExist = 18007,
	    
	    /// <summary>
	    /// The action is not supported.
	    /// </summary>
        ActionNotSupported = 18999,
	    
        /// <summary>
	    /// 'load' of a dataset failed for some reason
	    /// </summary>
        DataSetPopulationFailed = 20131,

	    /// <summary>
	    /// attempted to create a dataset with a name already being used by a variable. 
	    /// </summary>
        DataSetNameUsedForVariable = 20348,
	    
        /// <summary>
	    /// Parameter list is incomplete, and cannot be resolved
	    /// </summary>
        MissingRequiredParameter = 18998,

        /// <summary>
        /// Syntax error in parameter list.
        /// </summary>
        SyntaxError = 15606,

        /// <summary>
        /// Session not found.
        /// </summary>
        SessionNotFound = 27218,

        /// <summary>
        /// Encryption Failed
        /// </summary>
        EncryptionFailed = 20010,

        /// <summary>
        /// Decryption failed
        /// </summary>
        DecryptionFailed = 20011,

        /// <summary>
        /// Evaluation Failed
        /// </summary>
        EvaluationFailed = 20012,

        /// <summary>
        /// Cannot Start Task
        /// </summary>
        CannotStartTask = 20182,

        /// <summary>
        /// Paramater is out of range
        /// </summary>
        ParameterOutOfRange = 33800,

        /// <summary>
        /// Parameter formatting is invalid
        /// </summary>
        FormatInvalid = 33801,

        /// <summary>
        /// The administrator status of the user cannot be determined.
        /// </summary>
        CannotDetermineAdminStatus = 65537,

        /// <summary>
        /// The user is not elevated.
        /// </summary>
        UserNotElevated = 65538
    }
}
