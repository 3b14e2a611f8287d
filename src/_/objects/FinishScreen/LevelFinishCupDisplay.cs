/*
 * Fills the level-finish panel: the remaining game time as mm:ss on a banner, the three cup target
 * times under the cups, and full or empty cup sprites with their particle effects for the number
 * of cups earned. Awake caches each child object and text component by name. Start, which Unity
 * runs after Awake, reads LevelInformation and LevelController to write the texts and pick the
 * sprites. Nothing is updated afterwards, so the panel keeps the values from when it first
 * started.
 */
using UnityEngine;

public class LevelFinishCupDisplay : MonoBehaviour {
	
	/// <summary>
	/// Cup objects in display order; cup N is shown full when at least N cups were earned.
	/// </summary>
	private GameObject cup_1, cup_2, cup_3;
	private SpriteRenderer cup_1Renderer, cup_2Renderer, cup_3Renderer;
	/// <summary>
	/// Particle objects under each cup, switched on for full cups and off for empty ones.
	/// </summary>
	private GameObject cup_1ParticleBling, cup_2ParticleBling, cup_3ParticleBling;
	private GameObject cup_1ParticleStars, cup_2ParticleStars, cup_3ParticleStars;

	
	private CCText timeLeftText;
	private CCText cup_1Text, cup_2Text, cup_3Text;
	
	/// <summary>
	/// Zero-padded two-digit strings built in Start, e.g. 7 becomes "07".
	/// </summary>
	private string timeLeft_number_seconds;
	private string timeLeft_number_minutes;
	/// <summary>
	/// Seconds of the cup times, zero-padded the same way; the minutes of cup times are not padded.
	/// </summary>
	private string cup1_number, cup2_number, cup3_number;
	
	[SerializeField]
	private Sprite emptyCup;
	[SerializeField]
	private Sprite fullCup;

	
	void Awake () {
		cup_1 = transform.FindChild ("Cup_1").gameObject;
		cup_2 = transform.FindChild ("Cup_2").gameObject;
		cup_3 = transform.FindChild ("Cup_3").gameObject;
		
		cup_1Renderer = cup_1.GetComponent<SpriteRenderer> ();
		cup_2Renderer = cup_2.GetComponent<SpriteRenderer> ();
		cup_3Renderer = cup_3.GetComponent<SpriteRenderer> ();

		cup_1ParticleBling = cup_1.transform.FindChild ("BlingBling").gameObject;
		cup_2ParticleBling = cup_2.transform.FindChild ("BlingBling").gameObject;
		cup_3ParticleBling = cup_3.transform.FindChild ("BlingBling").gameObject;

		cup_1ParticleStars = cup_1.transform.FindChild ("Cup1_Stars").gameObject;
		cup_2ParticleStars = cup_2.transform.FindChild ("Cup2_Stars").gameObject;
		cup_3ParticleStars = cup_3.transform.FindChild ("Cup3_Stars").gameObject;

		
		// The remaining-time text lives under the parent's Banner child, not under this object, so
		// this lookup depends on where the panel sits in the hierarchy.
		timeLeftText = transform.parent.transform.FindChild ("Banner").transform.FindChild ("TimeText").
			GetComponent<CCText> ();
		cup_1Text = cup_1.transform.FindChild ("Cup1_Text").GetComponent<CCText> ();
		cup_2Text = cup_2.transform.FindChild ("Cup2_Text").GetComponent<CCText> ();
		cup_3Text = cup_3.transform.FindChild ("Cup3_Text").GetComponent<CCText> ();
		
	}
	// Use this for initialization
	void Start () {
		// Values under 10 get a leading zero so both fields have two digits: 4 minutes and 9
		// seconds give "04:09", and 12 minutes and 30 seconds give "12:30".
		if(LevelInformation.instance.CalcMinutes(LevelInformation.instance.GetCurrentGametime()) < 10) {
			timeLeft_number_minutes = "0" + LevelInformation.instance.CalcMinutes (LevelInformation.instance.GetCurrentGametime()).ToString ();
		}else {
			timeLeft_number_minutes = LevelInformation.instance.CalcMinutes (LevelInformation.instance.GetCurrentGametime()).ToString ();
		}
		
		if(LevelInformation.instance.CalcSeconds (LevelInformation.instance.GetCurrentGametime()) < 10) {
			timeLeft_number_seconds = "0" + LevelInformation.instance.CalcSeconds (LevelInformation.instance.GetCurrentGametime()).ToString ();
		}else {
			timeLeft_number_seconds = LevelInformation.instance.CalcSeconds (LevelInformation.instance.GetCurrentGametime()).ToString ();
		}
		
		if(LevelInformation.instance.CalcSeconds (LevelController.instance.Cup1Time) < 10) {
			cup1_number = "0" + LevelInformation.instance.CalcSeconds (LevelController.instance.Cup1Time).ToString ();
		}else{
			cup1_number = LevelInformation.instance.CalcSeconds (LevelController.instance.Cup1Time).ToString ();
		}
		
		if(LevelInformation.instance.CalcSeconds (LevelController.instance.Cup2Time) < 10) {
			cup2_number = "0" + LevelInformation.instance.CalcSeconds (LevelController.instance.Cup2Time).ToString ();
		}else {
			cup2_number = LevelInformation.instance.CalcSeconds (LevelController.instance.Cup2Time).ToString ();
		}
		
		if(LevelInformation.instance.CalcSeconds (LevelController.instance.Cup3Time) < 10) {
			cup3_number = "0" + LevelInformation.instance.CalcSeconds (LevelController.instance.Cup3Time).ToString ();
		}else {
			cup3_number = LevelInformation.instance.CalcSeconds (LevelController.instance.Cup3Time).ToString ();
		}
		
		timeLeftText.Text = timeLeft_number_minutes + ":" + timeLeft_number_seconds;
		// Cup labels put a tab on each side of the colon and leave minutes unpadded: 1 minute 5
		// seconds becomes 1, a tab, a colon, a tab and 05.
		cup_1Text.Text = LevelInformation.instance.CalcMinutes (LevelController.instance.Cup1Time) + "\t:\t" + cup1_number;
		cup_2Text.Text = LevelInformation.instance.CalcMinutes (LevelController.instance.Cup2Time) + "\t:\t" + cup2_number;
		cup_3Text.Text = LevelInformation.instance.CalcMinutes (LevelController.instance.Cup3Time) + "\t:\t" + cup3_number;

		// Only 1, 2 and 3 are handled; for 0 or any other count no case matches, and the sprites
		// and particle objects keep the state set in the scene.
		switch(LevelInformation.instance.GetCurrentCups ()) {
		case 3:
			cup_1Renderer.sprite = fullCup;
			cup_2Renderer.sprite = fullCup;
			cup_3Renderer.sprite = fullCup;

			cup_1ParticleBling.SetActive(true);
			cup_2ParticleBling.SetActive(true);
			cup_3ParticleBling.SetActive(true);
			cup_1ParticleStars.SetActive(true);
			cup_2ParticleStars.SetActive(true);
			cup_3ParticleStars.SetActive(true);
			break;
		case 2:
			cup_1Renderer.sprite = fullCup;
			cup_2Renderer.sprite = fullCup;
			cup_3Renderer.sprite = emptyCup;	

			cup_1ParticleBling.SetActive(true);
			cup_2ParticleBling.SetActive(true);
			cup_3ParticleBling.SetActive(false);
			cup_1ParticleStars.SetActive(true);
			cup_2ParticleStars.SetActive(true);
			cup_3ParticleStars.SetActive(false);
			break;
		case 1:
			cup_1Renderer.sprite = fullCup;
			cup_2Renderer.sprite = emptyCup;
			cup_3Renderer.sprite = emptyCup;

			cup_1ParticleBling.SetActive(true);
			cup_2ParticleBling.SetActive(false);
			cup_3ParticleBling.SetActive(false);
			cup_1ParticleStars.SetActive(true);
			cup_2ParticleStars.SetActive(false);
			cup_3ParticleStars.SetActive(false);
			break;
		}

	}
}
