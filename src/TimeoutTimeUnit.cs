namespace AutoMate.Plugins;

/// <summary>
/// This enum represents a list of timeout time unit
/// </summary>
public enum TimeoutTimeUnit
{
  /// <summary>
  /// milliseconds
  /// </summary>
	milliseconds,
  /// <summary>
  /// seconds
  /// </summary>
  seconds,
  /// <summary>
  /// minutes
  /// </summary>
  minutes,
  /// <summary>
  /// hours
  /// </summary>
  hours
}
