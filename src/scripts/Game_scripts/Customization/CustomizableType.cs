/// <summary>
/// Names the three sprite slots (head, hair and body) used as keys when a player's look is built.
/// </summary>
public enum CustomizableType
{
	HEAD,
	HAIR,
	BODY
}
