namespace AutoMate.Plugins;

/// <summary>
/// This enum represents a list of action categories
/// </summary>
public enum ActionCategory
{
	/// <summary>
	/// Control
	/// </summary>
	Control,
	/// <summary>
	/// GUI_Automation
	/// </summary>
	GUI_Automation,
	/// <summary>
	/// API
	/// </summary>
	API,
	/// <summary>
	/// File
	/// </summary>
	File,
	/// <summary>
	/// Integration
	/// </summary>
	Integration,
	/// <summary>
	/// System
	/// </summary>
	System,
	/// <summary>
	/// Cloud
	/// </summary>
	Cloud,
	/// <summary>
	/// Other
	/// </summary>
	Other
}
