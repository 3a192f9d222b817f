/// <summary>
/// Two scroll directions; Left is 0, so it is the default.
/// </summary>
public enum ScrollDirectiion {
	Left,
	Right
}
