/*
 * Maps an achievement ID to its icon sprite, using fixed indexes into the serialized iconSprites
 * array. AchievementScrollItem uses it to pick a row's icon, and unknown IDs give null.
 */
using UnityEngine;

public class AchievementScrollHolderScript : MonoBehaviour {
	[SerializeField] Sprite[] iconSprites;
	
	public Sprite GetUpdateIcon(AchievementSaveData _achievement)
	{
		Sprite result = null;
		// Each ID is tied to a fixed index, so reordering the array in the inspector changes
		// icons. No case uses element 2, and the highest index is 28, so the array needs at least
		// 29 entries.
		switch(_achievement.ID)
		{
			case "ownrules":
				result = iconSprites[0];
				break;
			case "fightbullies":
				result = iconSprites[1];
				break;
			case "mindthegap":
				result = iconSprites[3];
				break;
			case "newcomer":
				result = iconSprites[4];
				break;
			case "hobbykicker":
				result = iconSprites[5];
				break;
			case "amateurfootballer":
				result = iconSprites[6];
				break;
			case "prosoccerplayer":
				result = iconSprites[7];
				break;
			case "soccermaster":
				result = iconSprites[8];
				break;
			case "soccerchampion":
				result = iconSprites[9];
				break;
			case "soccercelebrity":
				result = iconSprites[10];
				break;
			case "socceridol":
				result = iconSprites[11];
				break;
			case "soccerking":
				result = iconSprites[12];
				break;
			case "soccergod":
				result = iconSprites[13];
				break;
			case "luckystrike":
				result = iconSprites[14];
				break;
			case "99problems":
				result = iconSprites[15];
				break;
			case "topscorer":
				result = iconSprites[16];
				break;
			case "neat":
				result = iconSprites[17];
				break;
			case "nice":
				result = iconSprites[18];
				break;
			case "great":
				result = iconSprites[19];
				break;
			case "awesome":
				result = iconSprites[20];
				break;
			case "super":
				result = iconSprites[21];
				break;
			case "wow":
				result = iconSprites[22];
				break;
			case "impressive":
				result = iconSprites[23];
				break;
			case "sensational":
				result = iconSprites[24];
				break;
			case "heroic":
				result = iconSprites[25];
				break;
			case "epic":
				result = iconSprites[26];
				break;
			case "worldchampion":
				result = iconSprites[27];
				break;
			case "universechampion":
				result = iconSprites[28];
				break;
			// The caller assigns this null straight to the row's icon renderer.
			default:
				result = null; //Achievement could not been found
				break;
		}
		return result;
	}
}
