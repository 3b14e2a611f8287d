/*
 * Shows LevelController's player count in a child CCText. It rewrites the text only when the count
 * differs from the last value shown. Once the level reaches the GOAL state, it hides its whole
 * object.
 */
using UnityEngine;

public class PlayersLeftDisplay : MonoBehaviour
{
	private CCText currentPlayersLeftDisplay;

	private int lastPlayerNumber;

	private void Awake()
	{
		this.currentPlayersLeftDisplay = base.transform.FindChild("PlayerDisplayNumber").GetComponent<CCText>();
	}

	private void Start()
	{
		this.UpdatePlayerDisplayNumber();
		this.lastPlayerNumber = LevelController.instance.GetPlayerNumber();
	}

	private void Update()
	{
		if (LevelController.CurrentState == LevelState.GOAL)
		{
			base.gameObject.SetActive(false);
		}
		if (this.lastPlayerNumber != LevelController.instance.GetPlayerNumber())
		{
			this.UpdatePlayerDisplayNumber();
		}
	}

	private void UpdatePlayerDisplayNumber()
	{
		this.lastPlayerNumber = LevelController.instance.GetPlayerNumber();
		// If the CCText is disabled, nothing is written, but lastPlayerNumber has already been
		// updated. The same count is therefore not retried until it changes again.
		if (this.currentPlayersLeftDisplay.enabled)
		{
			this.currentPlayersLeftDisplay.Text = this.lastPlayerNumber.ToString();
		}
	}
}
