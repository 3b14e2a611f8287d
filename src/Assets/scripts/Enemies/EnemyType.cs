/// <summary>
/// Enemy kinds, numbered in order from 0 (NORMAL) to 4 (MASCOT).
/// </summary>
public enum EnemyType
{
	NORMAL,
	HEAVY,
	KEEPER,
	REFEREE,
	MASCOT
}
