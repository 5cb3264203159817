using System;
using System.Runtime.InteropServices;
using AutoMate.Plugins.Types;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Provides the context required to execute an activity.
    /// </summary>
    [ComVisible(false)]
    public interface IRuntimeContext : IContext
    {
        /// <summary>
        /// Start a task
        /// </summary>
        /// <param name="filename">The file to start</param>
        /// <param name="password">The password to use. Null for default</param>
        /// <exception cref="AutoMateException">If the file can't be found.</exception>
        void StartTask(string filename, string password);

        /// <summary>
        /// Jump to the target label.
        /// </summary>
        /// <param name="label">Label to jump to.</param>
        /// <exception cref="AutoMateException">If the label cannot be navigated to.</exception>
        void GotoLabel(string label);

        /// <summary>
        /// Jump to the specified step.
        /// </summary>
        /// <param name="stepNumber">The step number.</param>
        /// <exception cref="AutoMateException">If the step cannot be navigated to.</exception>
        void GotoStep(int stepNumber);

        /// <summary>
        /// Evaluates the specified expression to determine its value.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>The computed value</returns>
        /// <exception cref="AutoMateException">If the expression cannot be evaluated.</exception>
        string Evaluate(string expression);

        /// <summary>
        /// Executes a thread muffled - used primarily for COM actions that may raise dialog
        /// boxes that the user should never see.
        /// </summary>
        /// <param name="a">The action to muffle.</param>
        /// <returns>A value indicating whether the function executed without being aborted.</returns>
        bool Muffle(Action a);

        /// <summary>
        /// Executes the following action in compatibility mode -
        /// this forces a minimum subset of variables to be inscope
        /// to maintain compatibility with plugins built using
        /// legacy behavior.
        /// </summary>
        /// <param name="a">The action to run in compatibility mode.</param>
        void RunInCompatibilityMode(Action a);

        /// <summary>
        /// Determines if the variable with the input name exists.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns>Whether the variable exists</returns>
        bool VariableExists(string variableName);

        /// <summary>
        /// Updates the value of a variable.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="value">The value.</param>
        void UpdateVariable(string variableName, object value);

        /// <summary>
        /// Updates the value of a variable.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="value">The value.</param>
        /// <param name="validate">Whether the value ought to be validated
        /// to the type requested by the variable, or whether the type
        /// should be updated to the type being used.</param>
        void UpdateVariable(string variableName, object value, bool validate);

        /// <summary>
        /// Updates the value of a variable.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="value">The value.</param>
        /// <param name="validate">Whether the value ought to be validated
        /// to the type requested by the variable, or whether the type
        /// should be updated to the type being used.</param>
        /// <param name="showInLog">If true, the variables value will be written to the log.</param>
        void UpdateVariable(string variableName, object value, bool validate, bool showInLog);

        /// <summary>
        /// Creates a dataset.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataset">The dataset.</param>
        /// <exception cref="AutoMateException">If the variable can't be created.</exception>
        void CreateDataset(string name, DataSet dataset);

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        int Progress { get; set; }

        /// <summary>
        /// Gets a value indicating whether this activity is aborting.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is aborting; otherwise, <c>false</c>.
        /// </value>
        bool IsTaskAborting { get; }

        /// <summary>
        /// Suspends processing of the task to allow messages to be processed
        /// for the UI and allow user aborts.
        /// </summary>
        void PumpMessages();

        /// <summary>
        /// Allows an action to write to the windows event log.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="message">The message.</param>
        void WriteToWindowsEventLog(LogType type, string message);

        /// <summary>
        /// Logs the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="parameters">The parameters.</param>
        void Log(string format, params object[] parameters);

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        void Log(string message);

        /// <summary>
        /// Logs the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="format">The format.</param>
        /// <param name="parameters">The parameters.</param>
        void Log(LogType type, string format, params object[] parameters);

        /// <summary>
        /// Logs the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="message">The message.</param>
        void Log(LogType type, string message);

        /// <summary>
        /// Creates an array.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="rows">The rows.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="depth">The depth.</param>
        /// <param name="varType">Type of the var.</param>
        /// <param name="flags">The flags.</param>
        void CreateArray(string name, string description, int rows, int columns,
                         int depth, VariableType varType, VariableOptions flags);

        /// <summary>
        /// Creates a variable of the specified name.
        /// </summary>
        /// <param name="name">Name of the variable.</param>
        /// <param name="description">The description of the variable.</param>
        /// <param name="value">The value.</param>
        /// <param name="varType">Type of variable to be created</param>
        /// <param name="flags">The flags of the variable.</param>
        /// <param name="evaluateValue">true to evaluate the value, false to just store it.</param>
        /// <exception cref="AutoMateException">If the variable can't be created.</exception>
        void CreateVariable(string name, string description, object value, VariableType varType, VariableOptions flags,
                            bool evaluateValue);


        /// <summary>
        /// Resizes an array variable.
        /// </summary>
        /// <param name="name">Name of the variable.</param>
        /// <param name="newSize">New array size.</param>
        /// <exception cref="AutoMateException">If the variable can't be resized.</exception>
        void ResizeArray(string name, int newSize);

        /// <summary>
        /// Returns from a plugin being run as a function.
        /// </summary>
        /// <exception cref="AutoMateException">If the context doesn't support functions.</exception>
        void ReturnFromFunction();

        /// <summary>
        /// Returns from a plugin being run as a function.
        /// </summary>
        /// <param name="expression">The return value or the name of variable holding a value</param>
        /// <param name="isVariableName">true, if the first parameter of the 1-st parameter is the name of variable 
        /// that hold the value</param>
        /// <exception cref="AutoMateException">If the context doesn't support functions.</exception>
        void ReturnFromFunction(string expression, bool isVariableName);

        /// <summary>
        /// Returns a random alphanumeric String to be used as an 'Instance ID' within actions.
        /// Everytime this function is called the same instance of the task should receive the
        /// exact same value.
        /// </summary>
        /// <param name="name">The Task name - title of the task, not the Windows filename.</param>
        /// <returns>The the 'Instance ID'</returns>
        /// <exception cref="AutoMateException">If Managed Task ID cannot be obtained.</exception>
        string GetManagedTaskId(string name);

        /// <summary>
        /// Stops the current task.
        /// </summary>
        /// <param name="mode">The type of stop</param>
        /// <param name="errorText">The error text, for error stops</param>
        /// <param name="errorCode">The (non-AutoMate) error code being returned, for error stops</param>
        void StopTask(StopMode mode, string errorText, int errorCode);

        /// <summary>
        /// Shuts down the AmService, cancelling any pending tasks so that it can restart
        /// to pick up any configuration changes that require a restart.
        /// </summary>
        /// <param name="EndRunningTasks">Whether to end any currently running tasks</param>
        void ShutdownTaskService(bool EndRunningTasks);
        
        /// <summary>
        /// Starts a task in a subfolder, with the Task's understanding of the desired 'name' and 'instanceid'
        /// allowing the child task to differentiate its objects and callbacks from other open tasks
        /// with the same name.
        /// </summary>
        /// <param name="managedTaskId">The Instance ID this subtask should use</param>
        /// <param name="managedTaskName"> The Name of the subtask - the title of the task, not the Windows filename</param>
        /// <param name="password">The password, if any, the task should be executed with.</param>
        void StartSubtask(string managedTaskId, string managedTaskName, string password);
    }
}
