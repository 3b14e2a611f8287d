/*
 * Menu figure that reacts to each touch by picking 0, 1 or 2 at random: 0 fires idleBored, 1 fires
 * idleWarmup and 2 does nothing. On enable, it applies the team outfit, with a random value from 0
 * to 4, to the first player tagged PlayerInSnapView.
 */
using System;
using UnityEngine;

public class PlayerInSnapView : MonoBehaviour
{
	private Animator animator;

	private int randomValue;

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
		if (InputController.instance.TouchDown(0))
		{
			int num = UnityEngine.Random.Range(0, 3);
			if (num == 0)
			{
				this.animator.SetTrigger("idleBored");
			}
			else if (num == 1)
			{
				this.animator.SetTrigger("idleWarmup");
			}
		}
	}

	private void OnEnable()
	{
		Singleton<CustomizationController>.Instance.ApplyOutfitToFirstPlayerWithTag("PlayerInSnapView", GameController.instance.currentTeam, UnityEngine.Random.Range(0, 5), Singleton<CustomizationController>.Instance.myTeamOutfit, false, true);
	}
}
