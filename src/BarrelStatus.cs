/// <summary>
/// A barrel is Normal until it is lit, then Burning.
/// </summary>
public enum BarrelStatus {
	Normal,
	Burning
}
