/*
 * Spawns decorative sky objects (clouds, balloons, birds and planes) inside a band worked out from
 * the level size, and gives each one a random velocity through its SkyObjectMovement component.
 * Start works out the band from LevelController, then places ten clouds and one balloon. Each
 * frame, Update can spawn in two independent ways. The first uses per-kind timers that fire at a
 * per-minute rate while useFrequency is on; the second uses per-kind lists of seconds since level
 * load, each entry firing once. Every spawn goes through getRandomPrefab, so each kind needs a
 * non-empty prefab array whose prefabs carry SkyObjectMovement, and bird prefabs for flocks also
 * need an Animator.
 */
using UnityEngine;

public class SkyObjectGenerator : MonoBehaviour {

	//-----Objects Movements Parameters-----
	float cloudXSpeed = 0.4f;
	float balloonXSpeed = 0.3f, balloonYSpeed = 0.15f;
	float birdXSpeed = 0.6f, birdYSpeed = 0.13f;
	/// <summary>
	/// The plane x limit is negative because planes enter from the right; createPlane rolls between
	/// -3 and this -5.
	/// </summary>
	float planeXSpeed = -5, planeYSpeed = 0.1f;
	//-------------------------------------
	
	[SerializeField]
	GameObject[] cloudPrefabs;
	/// <summary>
	/// Each frequency field is spawns per minute. Update waits 60/frequency seconds between spawns
	/// of that kind, and a frequency of 0 switches that kind's timed spawning off.
	/// </summary>
	[SerializeField]
	float cloudFrequency;
	/// <summary>
	/// Each spawn-time entry is in seconds since level load. It fires once, and Update then
	/// overwrites it with -1 in this same array.
	/// </summary>
	[SerializeField]
	float[] cloudSpawnTimes;
	/// <summary>
	/// Each kind's timer holds seconds since its last timed spawn. It only advances while
	/// useFrequency is true.
	/// </summary>
	float cloudTimer = 0;
	
	//Balloons Script Inspector
	[SerializeField]
	GameObject[] balloonPrefabs;
	[SerializeField]
	float balloonFrequency;
	[SerializeField]
	float[] balloonSpawnTimes;
	float balloonTimer = 0;
	
	//Birds Script Inspector
	[SerializeField]
	GameObject[] birdPrefabs;
	[SerializeField]
	float birdFrequency;
	[SerializeField]
	float[] birdSpawnTimes;
	float birdTimer = 0;
	
	//Planes Script Inspector
	[SerializeField]
	GameObject[] planePrefabs;
	[SerializeField]
	float planeFrequency;
	[SerializeField]
	float[] planeSpawnTimes;
	float planeTimer = 0;
	
	/// <summary>
	/// This flag only gates the timers and frequency spawns; the spawn-time lists are checked every
	/// frame regardless of it.
	/// </summary>
	[SerializeField]
	bool useFrequency;
	
	//Spawn Area Parameters
	float spawnXMax, spawnXMin;
	float spawnYMax, spawnYMin;
	
	/// <summary>
	/// These hold the most recently spawned object(s) and their movers. They are overwritten on
	/// every spawn and only read inside the create method that just set them.
	/// </summary>
	GameObject skyInstance, skyInstance0, skyInstance1, skyInstance2, skyInstance3, skyInstance4;
	SkyObjectMovement skyInstanceMovement, skyInstanceMovement0, skyInstanceMovement1, skyInstanceMovement2, skyInstanceMovement3, skyInstanceMovement4;
	
	float levelWidth, levelHeight;
	
	/// <summary>
	/// LevelController.instance must already be set when this runs. Worked example: with a level
	/// height of 20, objects spawn at y between 8 and 14.
	/// </summary>
	void Start () {
		
		//Determine Spawn Area
		levelWidth = LevelController.instance.LevelWidth;
		levelHeight = LevelController.instance.LevelHeight;
		
		// New objects enter at x = -15 on the left. Right-side spawns use 1.5 × levelWidth, which
		// is still inside SkyObjectMovement's destroy limit of 2 × width.
		spawnXMin = -15;
		spawnXMax = levelWidth;
		spawnYMin = levelHeight*0.4f;
		spawnYMax = levelHeight*0.7f;
		//--
		
		//Spawn First Objects
		//Clouds
		for(int count=0; count<10; count++) {
			GameObject randomCloud = Instantiate(getRandomPrefab(cloudPrefabs), new Vector3(Random.Range(spawnXMin,spawnXMax),Random.Range(spawnYMin,spawnYMax),15), Quaternion.identity) as GameObject;
			randomCloud.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(0.3f, cloudXSpeed);
		}
		
		//Balloons
		GameObject randomBalloon = Instantiate(getRandomPrefab(balloonPrefabs), new Vector3(Random.Range(spawnXMin,spawnXMax),Random.Range(spawnYMin,spawnYMax),9), Quaternion.identity) as GameObject;
		randomBalloon.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(0.2f, balloonXSpeed);
		randomBalloon.GetComponent<SkyObjectMovement>().ySpeed = Random.Range(0.05f, balloonYSpeed);
		//--
	}
	
	// Update is called once per frame
	void Update () {
		
		// Timers advance before the checks below, so a spawn can fire on the same frame its
		// threshold is crossed.
		if(useFrequency == true) {
			TimerIncrease();
		}
		
		//Frequency
		if(useFrequency && cloudFrequency != 0 && cloudTimer >= 60f/cloudFrequency) {
			createCloud();
			cloudTimer = Random.Range(0f,5f);
		}	
		if(useFrequency && balloonFrequency != 0 && balloonTimer >= 60f/balloonFrequency) {
			createBalloon();
			balloonTimer = Random.Range(0f,5f);
		}
		if(useFrequency && birdFrequency != 0 && birdTimer >= 60f/birdFrequency) {
			createBird();
			birdTimer = Random.Range(0f,5f);
		}
		if(useFrequency && planeFrequency != 0 && planeTimer >= 60f/planeFrequency) {
			createPlane();
			planeTimer = Random.Range(0f,5f);
		}
		//
		
		//Spawning Times
		if(cloudSpawnTimes != null) {
			for(int time = 0; time < cloudSpawnTimes.Length; time++){
				if (Mathf.Floor(Time.timeSinceLevelLoad) == Mathf.Round(cloudSpawnTimes[time])){
					createCloud();
					// A -1 entry can never match again, because the floor of timeSinceLevelLoad is
					// never negative.
					cloudSpawnTimes[time] = -1;
				}
			}
		}
		if(balloonSpawnTimes != null) {
			for(int time = 0; time < balloonSpawnTimes.Length; time++){
				if (Mathf.Floor(Time.timeSinceLevelLoad) == Mathf.Round(balloonSpawnTimes[time])){
		        	createBalloon();
					balloonSpawnTimes[time] = -1;
				}
		    }
		}
		if(birdSpawnTimes != null) {
			for(int time = 0; time < birdSpawnTimes.Length; time++){
				if (Mathf.Floor(Time.timeSinceLevelLoad) == Mathf.Round(birdSpawnTimes[time])){
		        	createBird();
					birdSpawnTimes[time] = -1;
				}
		    }
		}
		if(planeSpawnTimes != null) {
			for(int time = 0; time < planeSpawnTimes.Length; time++){
				if (Mathf.Floor(Time.timeSinceLevelLoad) == Mathf.Round(planeSpawnTimes[time])){
		        	createPlane();
					planeSpawnTimes[time] = -1;
				}
		    }
		}
		//--
	}
	
	//-----Use Frequency-----
	void TimerIncrease() {
		// This adds one frame's scaled time to all four timers, including those of kinds whose
		// frequency is 0.
		cloudTimer += Time.deltaTime;
		balloonTimer += Time.deltaTime;
		birdTimer += Time.deltaTime;
		planeTimer += Time.deltaTime;	
	}
	//-------------------------
	
	//-----Create Objects Methods-----
	void createCloud() {
		// Clouds always enter at the left edge at a random height in the band and drift right at
		// 0.3–0.4 units per second.
		skyInstance = Instantiate(getRandomPrefab(cloudPrefabs), new Vector3(spawnXMin,Random.Range(spawnYMin,spawnYMax),15), Quaternion.identity) as GameObject;
		skyInstance.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(0.3f, cloudXSpeed);
	}
	
	void createBalloon() {
		// The integer Random.Range excludes its upper bound, so this picks 0, 1 or 2 with equal
		// odds.
		int spawnSideAndType = Random.Range(0,3);
		
		switch(spawnSideAndType) {
			case 0:	//spawn on leftside
				skyInstance = Instantiate(getRandomPrefab(balloonPrefabs), new Vector3(spawnXMin,Random.Range(spawnYMin,spawnYMax),9), Quaternion.identity) as GameObject;
				skyInstance.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(0.2f, balloonXSpeed);
				skyInstance.GetComponent<SkyObjectMovement>().ySpeed = Random.Range(0.05f, balloonYSpeed);
				break;
			
			case 1: //spawn on rightside 
				// Right-side balloons start at 1.5 × levelWidth and get a negative x speed between
				// -0.3 and -0.2, so they drift left.
				skyInstance = Instantiate(getRandomPrefab(balloonPrefabs), new Vector3(spawnXMax*1.5f,Random.Range(spawnYMin,spawnYMax),9), Quaternion.identity) as GameObject;
				skyInstance.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(-0.2f, -balloonXSpeed);
				skyInstance.GetComponent<SkyObjectMovement>().ySpeed = Random.Range(0.05f, balloonYSpeed);	
				break;
				
			case 2: //spawn on bottom
				// Bottom balloons start at y = 0 anywhere from -15 to 1.5 × levelWidth, and may
				// drift either way horizontally.
				skyInstance = Instantiate(getRandomPrefab(balloonPrefabs), new Vector3(Random.Range(spawnXMin,spawnXMax*1.5f),0,9), Quaternion.identity) as GameObject;
				skyInstance.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(-balloonXSpeed, balloonXSpeed);
				skyInstance.GetComponent<SkyObjectMovement>().ySpeed = Random.Range(0.2f, balloonYSpeed);	
				break;
		}	
	}
	
	void createBird() {
		// These values are drawn once per call and shared by every bird of a flock, so the
		// formation keeps its shape while flying.
		float spawnCoordinateY = Random.Range(spawnYMin, spawnYMax);			//Random yCoordinate (applies for solo and flock)
		float birdSpeedToApplyX = Random.Range(0.5f, birdXSpeed);	//Random speed (applies for solo and flock)
		float birdSpeedToApplyY = Random.Range(0.1f, birdYSpeed);	//Random speed (applies for solo and flock)
		Quaternion rotationToApply;
		// This tilts the generator's own transform by a random 0–20° about z and reuses that
		// rotation for the left-side birds. The generator stays tilted until the next bird spawn.
		transform.rotation = Quaternion.Euler(0,0,Random.Range(0f, 20f));
		rotationToApply = transform.rotation;
		
		// The roll is 0 to 4; values 0 to 3 select the shapes below.
		int decideWhatToCreate = Random.Range(0,5);
		switch(decideWhatToCreate) {
		case 0:				//Spawn Single bird on leftside
			// The single bird draws its own height instead of using spawnCoordinateY, and its
			// animation is not offset.
			skyInstance = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin, Random.Range(spawnYMin, spawnYMax),12), rotationToApply) as GameObject;		
			skyInstanceMovement = skyInstance.GetComponent<SkyObjectMovement>();
			skyInstanceMovement.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement.ySpeed = birdSpeedToApplyY;
			break;
		case 1:				//Spawn small flock on leftside
			// The small flock forms a V: a leader at (spawnXMin, y) and two followers 0.5 further
			// left, placed 0.5 above and 0.5 below.
			skyInstance0 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin, spawnCoordinateY, 12), rotationToApply) as GameObject;		
			skyInstance1 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin-0.5f, spawnCoordinateY+0.5f, 12), rotationToApply) as GameObject;		
			skyInstance2 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin-0.5f, spawnCoordinateY-0.5f, 12), rotationToApply) as GameObject;		
			skyInstanceMovement0 = skyInstance0.GetComponent<SkyObjectMovement>();
			skyInstanceMovement1 = skyInstance1.GetComponent<SkyObjectMovement>();
			skyInstanceMovement2 = skyInstance2.GetComponent<SkyObjectMovement>();
			skyInstanceMovement0.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement0.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement1.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement1.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement2.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement2.ySpeed = birdSpeedToApplyY;
			// The third Play argument is the normalized start time between 0 and 1 on any layer
			// (-1).
			skyInstance0.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));
			skyInstance1.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));		//add a random frame (different than 0) of the fly animation to each bird so they are unsynchronized to each other.
			skyInstance2.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));
			break;
		case 2:				//Spawn big flock on leftside
			skyInstance0 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin, spawnCoordinateY, 12), rotationToApply) as GameObject;		
			skyInstance1 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin-0.5f, spawnCoordinateY+0.5f, 12), rotationToApply) as GameObject;		
			skyInstance2 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin-0.5f, spawnCoordinateY-0.5f, 12), rotationToApply) as GameObject;		
			// The big flock adds a second row 1 unit further left, at +1 and -1 in height, for
			// five birds in all.
			skyInstance3 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin-1f, spawnCoordinateY+1, 12), rotationToApply) as GameObject;		
			skyInstance4 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMin-1f, spawnCoordinateY-1, 12), rotationToApply) as GameObject;		
			skyInstanceMovement0 = skyInstance0.GetComponent<SkyObjectMovement>();
			skyInstanceMovement1 = skyInstance1.GetComponent<SkyObjectMovement>();
			skyInstanceMovement2 = skyInstance2.GetComponent<SkyObjectMovement>();
			skyInstanceMovement3 = skyInstance3.GetComponent<SkyObjectMovement>();
			skyInstanceMovement4 = skyInstance4.GetComponent<SkyObjectMovement>();
			skyInstanceMovement0.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement0.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement1.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement1.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement2.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement2.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement3.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement3.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement4.xSpeed = birdSpeedToApplyX;
			skyInstanceMovement4.ySpeed = birdSpeedToApplyY;
			skyInstance0.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));
			skyInstance1.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));		//add a random frame (not 0) of the fly animation to each bird so they are unsynchronized
			skyInstance2.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));
			skyInstance3.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));		//add a random frame (not 0) of the fly animation to each bird so they are unsynchronized
			skyInstance4.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));
			break;
		case 3:				//Spawn small flock on rightside
			// Right-side birds start at 1.5 × levelWidth, and each gets its own tilt between 0 and
			// -20° instead of the shared rotationToApply.
			skyInstance0 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMax*1.5f, spawnCoordinateY, 12), Quaternion.Euler(0,0,Random.Range(0f,-20f))) as GameObject;		
			skyInstance1 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMax*1.5f-0.5f, spawnCoordinateY+0.5f, 12), Quaternion.Euler(0,0,Random.Range(0f,-20f))) as GameObject;		
			skyInstance2 = Instantiate(getRandomPrefab(birdPrefabs), new Vector3(spawnXMax*1.5f-0.5f, spawnCoordinateY-0.5f, 12), Quaternion.Euler(0,0,Random.Range(0f,-20f))) as GameObject;		
			skyInstance0.transform.localScale = Vector3.Scale(skyInstance0.transform.localScale, new Vector3(-1, 1, 1));		//flip prefab along X-axis to look towards left side
			skyInstance1.transform.localScale = Vector3.Scale(skyInstance1.transform.localScale, new Vector3(-1, 1, 1));		//flip prefab along X-axis to look towards left side
			skyInstance2.transform.localScale = Vector3.Scale(skyInstance2.transform.localScale, new Vector3(-1, 1, 1));		//flip prefab along X-axis to look towards left side
			skyInstanceMovement0 = skyInstance0.GetComponent<SkyObjectMovement>();
			skyInstanceMovement1 = skyInstance1.GetComponent<SkyObjectMovement>();
			skyInstanceMovement2 = skyInstance2.GetComponent<SkyObjectMovement>();
			// Negating the shared speed sends the flock left at the same pace a left-side flock
			// would fly right.
			skyInstanceMovement0.xSpeed = -birdSpeedToApplyX;
			skyInstanceMovement0.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement1.xSpeed = -birdSpeedToApplyX;
			skyInstanceMovement1.ySpeed = birdSpeedToApplyY;
			skyInstanceMovement2.xSpeed = -birdSpeedToApplyX;
			skyInstanceMovement2.ySpeed = birdSpeedToApplyY;
			skyInstance0.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));		//add a random frame (not 0) of the fly animation to each bird so they are unsynchronized
			skyInstance1.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));		
			skyInstance2.GetComponent<Animator>().Play ("SkyBird",-1,Random.Range(0f,1f));		
			break;
		}
	}

	void createPlane() {
		// Planes always enter from the right at 1.5 × levelWidth, at a random height in the band.
		GameObject planeInstance = Instantiate(getRandomPrefab(planePrefabs), new Vector3(spawnXMax*1.5f,Random.Range(spawnYMin,spawnYMax),8), Quaternion.identity) as GameObject;
		// Mixing the int -3 with a float picks the float overload, so the x speed falls between -5
		// and -3 units per second. The y speed is between 0 and 0.1.
		planeInstance.GetComponent<SkyObjectMovement>().xSpeed = Random.Range(-3, planeXSpeed);
		planeInstance.GetComponent<SkyObjectMovement>().ySpeed = Random.Range(0, planeYSpeed);

	}
	//-------------------------------
	
	//-----Get random prefab-----
	GameObject getRandomPrefab(GameObject[] prefabs) {
		// A null array throws here on Length; an empty array returns null.
		if(prefabs.Length > 0) {
			return prefabs[Random.Range(0, prefabs.Length)];	
		}
		return null;
	}
	//---------------------------
}
