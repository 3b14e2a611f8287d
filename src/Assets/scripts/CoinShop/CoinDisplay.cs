/*
 * Shows the player's coin count, adding the coins collected so far while a level is running, and
 * slides its left and right parts sideways as the number of digits changes. Update compares the
 * total with lastPlayerCoins every frame and calls UpdateCoinDisplay only on a change. That method
 * writes the text, shifts both parts by 0.4 units per digit gained or lost, and stores the new
 * total. The text follows LevelController's presence, while the shift and the stored total follow
 * the INGAME state.
 */
using UnityEngine;

public class CoinDisplay : MonoBehaviour
{
	private GameObject coinDisplayLeftPart;
	private GameObject coinDisplayRightPart;
	
	private Positioning positionCoinDisplay;
	private Vector2 positionVector;
	private Positioning positionCoinDisplayLeftPart;
	private Positioning positionCoinDisplayRightPart;
	private Vector2 positionVectorLeftPart;
	private Vector2 positionVectorRightPart;
	
	private CCText coinDisplayNumber;
	private int lastPlayerCoins;
	
	private int insgCoins;
	
	float faktor;
	
	void Awake()
	{
		this.coinDisplayLeftPart = transform.FindChild("CoinDisplayLeftPartHolder/CoinDisplayLeftPart").gameObject;
		this.coinDisplayRightPart = transform.FindChild("CoinDisplayRightPartHolder/CoinDisplayRightPart").gameObject;
		this.coinDisplayNumber = coinDisplayRightPart.GetComponentInChildren<CCText>();

		positionCoinDisplay = transform.parent.GetComponent<Positioning>();
		
		// Inside a level the Positioning component is taken from the parent, otherwise from this
		// object; the assignment above is replaced in both cases.
		if (LevelController.instance != null)
		{
			positionCoinDisplay = transform.parent.GetComponent<Positioning>();
		}
		else
		{
			positionCoinDisplay = transform.GetComponent<Positioning>();
		}
		positionVector = positionCoinDisplay.GetPositionFactors();
	}
	
	void OnDisable()
	{
	}
	
	void Start()
	{
		UpdateCoinDisplay();
	}
	
	void Update()
	{
		if (LevelController.instance != null)
		{
			if (lastPlayerCoins != GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel())
			{
				UpdateCoinDisplay();
			} 
		}
		else
		{
			if (lastPlayerCoins != GameController.instance.PlayerCoins)
			{
				UpdateCoinDisplay();
			}
		}
	}
	
	private void UpdateCoinDisplay ()
	{
		if (coinDisplayNumber.enabled)
		{
			if (LevelController.instance != null)
			{
				coinDisplayNumber.Text = (GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel()).ToString();
			}
			else
			{
				coinDisplayNumber.Text = GameController.instance.PlayerCoins.ToString();
			}
		}
		
		if (GameController.currentGameState == GameState.INGAME)
		{
			insgCoins = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
		}
		else
		{
			insgCoins = GameController.instance.PlayerCoins;
		}

		// Example: going from 999 to 1000 coins adds a digit and moves both parts 0.4 units left;
		// dropping back moves them 0.4 right. lastPlayerCoins starts at 0, one digit, so the first
		// call already shifts for a multi-digit total.
		if (lastPlayerCoins.ToString().Length < insgCoins.ToString().Length) 
		{
			coinDisplayLeftPart.transform.Translate(new Vector3(-0.4f*(insgCoins.ToString().Length-lastPlayerCoins.ToString().Length), 0, 0));
			coinDisplayRightPart.transform.Translate(new Vector3(-0.4f*(insgCoins.ToString().Length-lastPlayerCoins.ToString().Length), 0, 0));
		} 
		else if (lastPlayerCoins.ToString().Length > insgCoins.ToString().Length) 
		{
			coinDisplayLeftPart.transform.Translate(new Vector3(0.4f*(lastPlayerCoins.ToString().Length-insgCoins.ToString().Length), 0, 0));
			coinDisplayRightPart.transform.Translate(new Vector3(0.4f*(lastPlayerCoins.ToString().Length-insgCoins.ToString().Length), 0, 0));
		}
		
		// Stored after the shift because the shift is measured against the previous total.
		if (GameController.currentGameState == GameState.INGAME)
		{
			lastPlayerCoins = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
		}
		else
		{
			lastPlayerCoins = GameController.instance.PlayerCoins;
		}
	}
	
}
