/// <summary>
/// A robot is Normal until a burning barrel sets it on fire, then Burning.
/// </summary>
public enum RobotStatus {
	Normal,
	Burning
}
