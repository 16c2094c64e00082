using UnityEngine;

public class stormeffect : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Passes damage on to the object named playertruck, which is looked up on each call.
	/// </summary>
	void DecreasePlayerLife(int damage)
	{
		GameObject.Find("playertruck").SendMessage("DecreasePlayerLife", damage);
	}
	

}
