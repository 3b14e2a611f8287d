/*
 * Shows the total cup count at the top of the screen and nudges its left part horizontally to fit
 * the digits. Update calls UpdateCupDisplay every frame, and that method does nothing unless
 * allCups changed.
 */
using UnityEngine;

public class CupDisplayTop : MonoBehaviour
{
	private GameObject cupDisplayLeftPart;
	private Positioning positionCupDisplayLeftPart;
	private Vector2 positionVectorCupLeftPart;
	private CCText cupDisplayNumber;
	private int lastPlayerCups;
	
	void Awake()
	{
		cupDisplayLeftPart = transform.FindChild("CupDisplayLeftPart").gameObject;
		cupDisplayNumber = cupDisplayLeftPart.transform.FindChild("CupDisplayNumber").GetComponent<CCText>();
		positionCupDisplayLeftPart = cupDisplayLeftPart.transform.GetComponent<Positioning>();
		positionVectorCupLeftPart = positionCupDisplayLeftPart.GetPositionFactors();
	}
	
	void Start()
	{
		UpdateCupDisplay();
	}
	
	void Update()
	{
		UpdateCupDisplay();
	}

	public void UpdateCupDisplay()
	{
		if (lastPlayerCups != GameController.instance.allCups) {
			if (cupDisplayNumber.enabled) {
				cupDisplayNumber.Text = GameController.instance.allCups.ToString ();
			}
			lastPlayerCups = GameController.instance.allCups;
			// The x factor is the base read in Awake plus Length/2/45, so it is recomputed from
			// the same base each time instead of adding up.
			positionCupDisplayLeftPart.SetPositionFactors(positionVectorCupLeftPart.x + cupDisplayNumber.Length/2/45f, positionVectorCupLeftPart.y);
		}
	}
}
