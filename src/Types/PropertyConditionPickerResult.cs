using AutoMate.Utilities;

namespace AutoMate.Plugins.Types;

/// <summary>
/// This class is used to share the Property condition
/// </summary>
[SerializableClass]
public class PropertyConditionPickerResult
{
	/// <summary>
	/// Property Name
	/// </summary>
	[SerializableProperty]
	public string Name { get; set; }
	/// <summary>
	/// Property Operator (Equal, Contains etc..) 
	/// </summary>
	[SerializableProperty]
	public string Operator { get; set; }
	/// <summary>
	/// Property Value
	/// </summary>
	[SerializableProperty]
	public string Value { get; set; }
}
