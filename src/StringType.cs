/// <summary>
/// Enumerates string table types; Count equals the number of entries before it.
/// </summary>
public enum StringType {
	string_UIString,
	Count
}
