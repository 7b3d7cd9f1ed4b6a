/// <summary>
/// Identifies each of a vehicle's four wheels by corner position.
/// </summary>
public enum WheelPos
{
	FRONT_LEFT = 0,
	FRONT_RIGHT = 1,
	REAR_LEFT = 2,
	REAR_RIGHT = 3,
}
