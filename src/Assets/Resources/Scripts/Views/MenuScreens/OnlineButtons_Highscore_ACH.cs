/*
 * Holds inspector-assigned references to the local and online highscore and achievement button
 * objects.
 */
using UnityEngine;

public class OnlineButtons_Highscore_ACH : MonoBehaviour
{
	[SerializeField]
	private GameObject buttonHighscore;

	[SerializeField]
	private GameObject buttonAchievement;

	[SerializeField]
	private GameObject buttonOnlineHighscore;

	[SerializeField]
	private GameObject buttonOnlineAchievement;
}
