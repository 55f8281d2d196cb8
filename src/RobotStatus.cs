/// <summary>
/// A robot is Normal until a burning barrel sets it on fire, then Burning, and Destroyed once it
/// blows up (its object goes at the end of the frame).
/// </summary>
public enum RobotStatus {
	Normal,
	Burning,
	Destroyed
}
