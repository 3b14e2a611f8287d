/*
 * A static collection of helpers shared across the game: easing and range mapping, time-scale
 * control, 2D explosion pushes, screen/world/viewport conversion, scene loading through a loading
 * screen, vibration, random picks, and analytics events tagged with the current chapter and level.
 * Most helpers keep no state; the class's own state is the static LevelRestart event, which
 * ReloadLevel raises before reloading. Many methods reach into GameController.instance,
 * LevelController.instance, Camera.main or TouchSense.instance, so those must exist when the
 * methods are called.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoccerUtilities {

		#region Miscellaneous Methods

	    public delegate void LevelEvent();
		
		/// <summary>
		/// Applies a cosine ease-in-out to t. t = 0 gives from, t = 0.5 gives the midpoint, and t =
		/// 0.25 gives about 14.6% of the way. For t above 1 the cosine swings back, so t = 2
		/// returns from again.
		/// </summary>
		public static float smooth( float from, float to, float t ) {
			return Mathf.Lerp( from, to, 1.0f-(Mathf.Cos(t*3.1415927f)+1.0f)*0.5f);
		}

		
		public static float GetTextWidth(TextMesh textMesh) {
			return textMesh.renderer.bounds.size.x;
		}

		/// <summary>
		/// The empty delegate lets ReloadLevel invoke the event with no subscribers without a null
		/// check. Being static, subscribers stay attached across scene loads until they remove
		/// themselves.
		/// </summary>
		static event LevelEvent LevelRestart=delegate{};
		public static event LevelEvent OnLevelRestart{
			add{LevelRestart+=value;}
			remove{LevelRestart-=value;}
		}

		/// <summary>
		/// Maps linearly from one range to another; for example, 5 in 0..10 mapped onto 100..200
		/// gives 150. Equal originalMin and originalMax divide by zero.
		/// </summary>
		public static float MapValueRange(float value, float min, float max, float originalMin, float originalMax, bool clamped = false) {
			float mappedValue = (min + (value - originalMin) * (max - min) / (originalMax - originalMin));
			
			return clamped ? Mathf.Clamp(mappedValue, min, max) : mappedValue;
		}

		/// <summary>
		/// The comparison is strict, so a difference exactly equal to acceptableVariance returns
		/// false.
		/// </summary>
		public static bool IsApproximatelyEqual(float x, float y, float acceptableVariance) {
			var difference = Mathf.Abs(x - y);
			return difference < acceptableVariance;
		}

		/// <summary>
		/// This unscaled delta keeps ticking while StopTime has slowed scaled time; DT below
		/// returns the scaled value.
		/// </summary>
		public static float iDT
		{
			get{
				return Time.unscaledDeltaTime;
			}
		}
		public static float DT()
		{
			return Time.deltaTime;
		}
		#endregion

		public static void ResumeTime() {

			SetTimeScale(1.0f);
		}

		/// <summary>
		/// The scale is set to a tiny non-zero value rather than 0, so scaled deltaTime becomes
		/// near zero but not exactly zero.
		/// </summary>
		public static void StopTime() {

			SetTimeScale(0.000001F);
		}

		public static void SetTimeScale(float value)
		{
			Time.timeScale = value;
		}
		
		#region Scene/Look Related
		/// <summary>
		/// The push falls off linearly with distance: at 2 units with a radius of 4 it gets half
		/// strength. Beyond the radius the scale turns negative and the force points back toward
		/// the explosion. Objects tagged Ball, and those without a Rigidbody2D, are skipped.
		/// </summary>
		public static void AddExplosionForce(GameObject collider, float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			if(collider.gameObject.transform.rigidbody2D != null && !collider.gameObject.CompareTag("Ball")) {
				Vector3 distanceMag = collider.transform.position - explosionPosition;
				float scale = 1 - distanceMag.magnitude/explosionRadius;
				collider.rigidbody2D.AddForce(distanceMag.normalized * explosionForce * scale);	
			}		
		}

		public static void AddExplosionForce(GameObject[] colliders, float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			for(int i = 0; i < colliders.Length; i++) {
				if(colliders[i].gameObject.transform.rigidbody2D != null && !colliders[i].gameObject.CompareTag("Ball")) {
					AddExplosionForce(colliders[i], explosionForce, explosionPosition, explosionRadius);
				}
			}		
		}

		/// <summary>
		/// Converts 0–255 channels to Unity's 0–1 range with alpha 1; for example, (255, 128, 0)
		/// becomes about (1, 0.502, 0).
		/// </summary>
		public static Color ConvertColorFrom255(int r, int g, int b) {
			return new Color(r/255f, g/255f, b/255f);
		}
		#endregion

		#region Platform dependent paths and 
		/// <summary>
		/// Android gets a fixed path inside the app's shared_prefs folder; every other platform
		/// gets saveData.xml under persistentDataPath.
		/// </summary>
		public static string GetSaveGamePath() {
			
			RuntimePlatform platform = Application.platform;
			switch (platform) {
			case RuntimePlatform.Android:
				return ("data/data/com.example.spsfootballfree/shared_prefs/saveData");
			default:
				break;
			}
			
			return Application.persistentDataPath+"/saveData.xml";
			
		}

		#endregion
        #region Level/Game related

		/// <summary>
		/// The requested scene is not loaded here. Its name is stored in GameController.nextScene,
		/// and then the LoadingScreen scene is loaded. With overrideNextLevel false, any earlier
		/// nextScene value stays.
		/// </summary>
		public static void LoadLevel(string level, bool overrideNextLevel = true) {
	
			ResetPhysic2DLayers();
			if(overrideNextLevel) {
				GameController.instance.nextScene = level;
			}
			
			Application.LoadLevel("LoadingScreen");
		}

		/// <summary>
		/// The depth passed is screenPoint.z minus the camera's z. With an unrotated camera at z =
		/// -10 and an input z of 0, the depth is 10 and the result lies on the world plane z = 0.
		/// </summary>
		public static Vector3 ScreenToWorldPoint2D(Camera cam, Vector3 screenPoint) {
			return cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - cam.transform.position.z));
		}

		public static Vector3 ScreenToWorldPoint2D(Vector3 screenPoint) {
			return Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - Camera.main.transform.position.z ));
		}
		
		/// <summary>
		/// The flag's value is not read. This overload always converts through LevelController's
		/// GUI camera, while the depth offset comes from Camera.main.
		/// </summary>
		public static Vector3 ScreenToWorldPoint2D(Vector3 screenPoint, bool useGUICam) {
			return LevelController.instance.GUICamera.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - Camera.main.transform.position.z ));
		}

		public static Vector3 ScreenToViewportPoint2D(Vector3 screenPoint) {
			return Camera.main.ScreenToViewportPoint(new Vector3(screenPoint.x, screenPoint.y, screenPoint.z - Camera.main.transform.position.z ));
		}

		public static Vector3 WorldToViewPortPoint2D(Vector3 worldPoint) {
			return Camera.main.WorldToViewportPoint(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z));
		}
	
		public static Vector3 WorldToViewPortPoint2D(Camera camera, Vector3 worldPoint) {
			return camera.WorldToViewportPoint(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z));
		}
	
		
		/// <summary>
		/// Mesh.colors hands back a copy, so the filled array must be assigned back for the change
		/// to take effect. A mesh with no vertex colors yields an empty array, and nothing changes.
		/// </summary>
		public static void ApplyVertexColorToMesh(ref Mesh mesh, Color color) {
			Color[] colors = mesh.colors;
			for(int i = 0; i < colors.Length; i++ ) {
				colors[i] = color;

			}
			mesh.colors = colors;
		}

		public static Vector3 ClampVector3(Vector3 value, Vector3 min, Vector3 max) {
			return new Vector3(Mathf.Clamp(value.x, min.x, max.x), Mathf.Clamp(value.y, min.y, max.y), Mathf.Clamp(value.z, min.z, max.z));
		}
		
		public static Vector3 smooth( Vector3 from, Vector3 to, float t ) {
			return Vector3.Lerp( from, to, 1.0f-(Mathf.Cos(t*3.1415927f)+1.0f)*0.5f); }
		
		/// <summary>
		/// The order is: notify restart subscribers, reset collision layers, restore time scale 1,
		/// reload the current scene through the loading screen, then log LEVEL_RESTART with the
		/// chapter and level that GameController holds at that moment.
		/// </summary>
		public static void ReloadLevel() {
			LevelRestart();
			SoccerUtilities.ResetPhysic2DLayers();
			SoccerUtilities.ResumeTime();
			LoadLevel(Application.loadedLevelName);
			AnalyticsLogEventWithLevelIdentifier("LEVEL_RESTART");
		}

		/// <summary>
		/// Turns collisions back on between layer 8 and each of layers 11, 17 and 18.
		/// </summary>
		public static void ResetPhysic2DLayers() {
			Physics2D.IgnoreLayerCollision(8, 11, false);
			Physics2D.IgnoreLayerCollision(8, 17, false);
			Physics2D.IgnoreLayerCollision(8, 18, false);
		}

		#endregion

		#region Vibration
		
		public static void PlayVibration(int touchSenseVibrationId) {
           
			// Vibration plays only when all four conditions hold. The null check on
			// GameController.instance comes first, so the later conditions are not evaluated
			// without it.
			if(GameController.instance != null && galrerel.Platform.Instance.HasVibration() && GameController.canUseVibrationOnThisAndroidVersion && GameController.instance.vibrationEnabled) {
				TouchSense.instance.playBuiltinEffect(touchSenseVibrationId);
			}
				
		}
	
			
		/// <summary>
		/// Unlike PlayVibration, this has no guard and calls TouchSense.instance directly.
		/// </summary>
		public static void StopVibration() {
			TouchSense.instance.stopPlayingBuiltinEffect();
		}
		#endregion

		#region Random helpers


		public static AudioClip GetRandomClipFromArray(AudioClip[] audioClips) {
			// An empty array returns null; otherwise each clip has equal odds, since the integer
			// Range excludes Length.
			return audioClips.Length > 0 ? audioClips[UnityEngine.Random.Range(0, audioClips.Length)] : null;

		}

		/// <summary>
		/// Takes either an array or loose arguments, for example GetRandomValue(1, 2, 3). No values
		/// returns default(T).
		/// </summary>
		public static T GetRandomValue<T>(params  T[] values) {
			return values.Length > 0 ? values[UnityEngine.Random.Range(0, values.Length)] : default(T);
		}

		public static T GetRandomValueFromArray<T>(T[] values) {
			return values.Length > 0 ? values[UnityEngine.Random.Range(0, values.Length)] : default(T);
		}

		public static TKey GetRandomKeyFromDictionary<TKey,TValue>(Dictionary<TKey,TValue> dictionary) where TKey : class {

			// The keys are copied into a new list on every call. An empty dictionary makes
			// Random.Range(0, 0) return 0, and the index then throws.
			List<TKey> keyList = new List<TKey>(dictionary.Keys);
			return keyList[UnityEngine.Random.Range(0, keyList.Count)];
			
			
		}


		#endregion

		#region Analytics
		public static void AnalyticsLogEventWithLevelIdentifier(string eventName) {
			
			// The CHAPTER and LEVEL parameters are read from GameController.instance as strings at
			// call time.
			Dictionary<string, string> levelDictionary = new Dictionary<string, string>();
			levelDictionary.Add("CHAPTER", GameController.instance.currentChapter.ToString());
			levelDictionary.Add("LEVEL", GameController.instance.currentLevel.ToString());
			
			galrerel.AnalyticsManager.Instance.LogEventWithParameters(eventName, levelDictionary);		
			
		}

		public static void AnalyticsLogTimedEventWithLevelIdentifier(string eventName) {
			Dictionary<string, string> levelDictionary = new Dictionary<string, string>();
			levelDictionary.Add("CHAPTER", GameController.instance.currentChapter.ToString());
			levelDictionary.Add("LEVEL", GameController.instance.currentLevel.ToString());
			
			galrerel.AnalyticsManager.Instance.LogTimedEventWithParameters(eventName, levelDictionary);	
		}
		/// <summary>
		/// A timed event is ended by its name alone, matching the name given to
		/// AnalyticsLogTimedEventWithLevelIdentifier.
		/// </summary>
		public static void AnalyticsEndTimedEventWithLevelIdentifier(string eventName) {
			galrerel.AnalyticsManager.Instance.EndTimedEvent(eventName);	
		}

		public static Dictionary<TKey, TValue> DictionaryFromKeyValuePairs<TKey, TValue>(params KeyValuePair<TKey, TValue>[] kvps) {
			Dictionary<TKey,TValue> dict = new Dictionary<TKey,TValue>();
			for(int i = 0; i < kvps.Length; i++) {
				// Dictionary.Add throws on a duplicate key, so the pairs must have distinct keys.
				dict.Add(kvps[i].Key, kvps[i].Value);
			}
			return dict;
		}
		#endregion

		#region Utlity/Generic Copy
		/// <summary>
		/// Adds a new component of the original's runtime type, which may be a subclass of T, to
		/// destination and returns it. No field values are carried over, and this is an instance
		/// method, not a static one.
		/// </summary>
		T CopyComponent<T>(T original, GameObject destination) where T : Component
		{
			System.Type type = original.GetType();
			var dst = destination.AddComponent(type) as T;
			
			return dst;
		}
		#endregion
	
	#region Unity internal interactions

	public static void SetIngameHUDVisibility(bool visible) {

		// When HUDPanel.Instance is null, the call does nothing.
		if(HUDPanel.Instance != null) {
			if(visible) {
				HUDPanel.SetVisible(true);
			} else {
				HUDPanel.SetVisible(false);
			}
		}
	
	}

	public static void SetCoinDisplayVisiblity(bool visible) {
		
		// This finds the first active CoinDisplay in the scene and moves each HUDElement under it
		// in or out. With no CoinDisplay present, the member access throws.
		HUDElement[] hudElements = UnityEngine.Object.FindObjectOfType<CoinDisplay>().gameObject.GetComponentsInChildren<HUDElement>();
		
		for(byte i = 0; i < hudElements.Length; i++) {
			if(visible) {
				hudElements[i].MoveIn();
			} else {
				hudElements[i].MoveOut();
			}
			
		}
		
	}
	#endregion
}
