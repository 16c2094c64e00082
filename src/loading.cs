using UnityEngine;

/// <summary>
/// The loading scene's script: leads on to the game play scene.
/// </summary>
public class loading : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel("GamePlay");
	}
}
