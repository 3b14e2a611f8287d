/// <summary>
/// Ball kinds; DEFAULT is another name for NORMAL (0), so TIME is 1 and DECEPTION is 2.
/// </summary>
public enum BallType
{
	NORMAL = 0,
	DEFAULT = NORMAL,
	TIME,
	DECEPTION
}
