/// <summary>
/// Side of the building the monster climbs on.
/// </summary>
public enum Side
{
	Left,
	Right
}
