using UnityEngine;

/// <summary>
/// Turns this object to look at the target every frame while enabled.
/// </summary>
public class ObjectLookAt : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if (target)
		{
			transform.LookAt(target);
		}
	}
}
