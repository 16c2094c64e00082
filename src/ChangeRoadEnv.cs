/*
 * Swaps the level's look and road layout when the player truck drives onto a bridge trigger. The
 * current level is read from the first word of the main ground's material name. At start that name
 * selects which road sections are tracked. On entering the bridge, the name advances the cycle
 * grass, snow, dry and back to grass: it switches the weather particles, retextures the four
 * ground objects and shows the next level's roads. On leaving, a shared flag is cleared and the
 * trigger turns itself off.
 */
using UnityEngine;

public class ChangeRoadEnv : MonoBehaviour {

	public Material matSkyLevel1;
	public Material matSkyLevel2;
	public Material matSkyLevel3;
	public Material matSkyLevel4;	
	public Material matGroundJungle;
	public Material matGroundSnow;
	public Material matGroundDry;

	/// <summary>
	/// Shared by every instance; starts at 1 and is set to 0 when the truck leaves a bridge
	/// trigger.
	/// </summary>
	static public int statucChangeEnv = 1;

	private GameObject goRoad;
	private GameObject goRoad1;
	private GameObject goRoad2;
	private GameObject goRoad3;
	private GameObject goGround;
	private GameObject goGround1;
	private GameObject goGround2;
	private GameObject goGround3;
	private string[] strGround;
	private Color fogColor;
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;

	private GameObject goTestRoad;

	public GameObject rain;
	public GameObject snow;

	// Use this for initialization
	void Start()
	{	
		goGround = GameObject.Find("ground");

		goGround1 = GameObject.Find("ground1");
		goGround2 = GameObject.Find("ground2");
		goGround3 = GameObject.Find("ground3");
		
		setLevel();
		
		// With the collider off, Unity sends no trigger events to this object until the collider
		// is enabled again.
		transform.GetComponent<Collider>().enabled = false;
	}

	// Update is called once per frame
	void Update() 
	{

	}

	// 충돌체크
	void OnTriggerEnter(Collider collision)
	{
		Transform trCollision = collision.gameObject.transform;

		if (trCollision.name == "playertruck" && this.gameObject.tag == "tagBridgeStart")
		{
			// Renderer.material returns an instance whose name ends in " (Instance)", so splitting
			// on spaces keeps only the base name, e.g. "snowground (Instance)" gives "snowground".
			strGround = goGround.GetComponent<Renderer>().material.name.Split(' ');

			goRoad.SetActive(false);
			goRoad1.SetActive(false);
			goRoad2.SetActive(false);
			goRoad.active = true;
			goRoad1.active = true;
			goRoad2.active = true;

			// Starts the water splash effect on the truck as it reaches the bridge.
			GameObject.Find("playertruck/body/FX_Water").GetComponent<ParticleEmitter>().emit = true;

			// Each case moves to the next environment. For example, "grassground" turns rain off
			// and snow on, puts the snow material on all four grounds, and points the road fields
			// at the Level2 children of the three tracks before showing them.
			switch(strGround[0])
			{
				case "grassground":
					rain.GetComponent<ParticleEmitter>().emit = false;
					snow.GetComponent<ParticleEmitter>().emit = true;
					goGround3.GetComponent<Renderer>().material = matGroundSnow;
					goGround2.GetComponent<Renderer>().material = matGroundSnow;
					goGround1.GetComponent<Renderer>().material = matGroundSnow;
					goGround.GetComponent<Renderer>().material = matGroundSnow;
					goRoad = GameObject.Find("track_jungle/Level2");
					goRoad1 = GameObject.Find("track_jungle1/Level2");
					goRoad2 = GameObject.Find("track_jungle2/Level2");
					goRoad.SetActive(true);
					goRoad1.SetActive(true);
					goRoad2.SetActive(true);
				break;
				case "snowground":
					snow.GetComponent<ParticleEmitter>().emit = false;
					goGround3.GetComponent<Renderer>().material = matGroundDry;
					goGround2.GetComponent<Renderer>().material = matGroundDry;
					goGround1.GetComponent<Renderer>().material = matGroundDry;
					goGround.GetComponent<Renderer>().material = matGroundDry;
					goRoad = GameObject.Find("track_jungle/Level3");
					goRoad1 = GameObject.Find("track_jungle1/Level3");
					goRoad2 = GameObject.Find("track_jungle2/Level3");
					goRoad.SetActive(true);
					goRoad1.SetActive(true);
					goRoad2.SetActive(true);
				break;
				case "dryground":
					rain.GetComponent<ParticleEmitter>().emit = true;
					goGround3.GetComponent<Renderer>().material = matGroundJungle;
					goGround2.GetComponent<Renderer>().material = matGroundJungle;
					goGround1.GetComponent<Renderer>().material = matGroundJungle;
					goGround.GetComponent<Renderer>().material = matGroundJungle;
					goRoad = GameObject.Find("track_jungle/Level1");
					goRoad1 = GameObject.Find("track_jungle1/Level1");
					goRoad2 = GameObject.Find("track_jungle2/Level1");
					goRoad.SetActive(true);
					goRoad1.SetActive(true);
					goRoad2.SetActive(true);
				break;
			}
		}
	}
	
	// 충돌체크
	void OnTriggerExit(Collider collision)
	{
		if (collision.gameObject.name == "playertruck" && this.gameObject.tag == "tagBridgeStart")
		{
			strGround = goGround.GetComponent<Renderer>().material.name.Split(' ');

			// Clearing the flag and disabling this collider means the handlers here react only
			// once per bridge.
			statucChangeEnv = 0;
			this.gameObject.GetComponent<Collider>().enabled = false;
		}
	}

	// 레벨설정
	// The road sections of the level that the ground shows at start: Level1 for grass, Level2 for
	// snow, Level3 for dry.
	private void setLevel()
	{
		// IndexOf gives 0 to 2 for the known names, so adding 1 gives Level1 to Level3. An
		// unrecognised name gives -1, which becomes "Level0".
		string level = "Level" + (System.Array.IndexOf(new string[] { "grassground", "snowground", "dryground" }, goGround.GetComponent<Renderer>().material.name.Split(' ')[0]) + 1);
		goRoad = GameObject.Find("track_jungle/" + level);
		goRoad1 = GameObject.Find("track_jungle1/" + level);
		goRoad2 = GameObject.Find("track_jungle2/" + level);
	}
}
