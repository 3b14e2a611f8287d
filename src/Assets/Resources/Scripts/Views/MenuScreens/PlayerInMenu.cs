/*
 * Each frame, sets the Animator's Random integer to a new value from 0 to 2499. Any animator
 * conditions on that value are therefore met at random.
 */
using System;
using UnityEngine;

public class PlayerInMenu : MonoBehaviour
{
	private Animator animator;

	private int randomValue;

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
		this.randomValue = UnityEngine.Random.Range(0, 2500);
		this.animator.SetInteger("Random", this.randomValue);
	}
}
