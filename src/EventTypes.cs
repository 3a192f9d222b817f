/// <summary>
/// Kinds of event; None is 0, so it is the default value.
/// </summary>
public enum EventTypes {
	None,
	Science,
	Concert
}
