using UnityEngine;

/// <summary>
/// Reuses the pre-placed, inactive objects it is given: a free member is an inactive one.
/// Spawn places and activates a free member; Destroy deactivates it so it is free again.
/// </summary>
public class GameObjectPool
{
	private GameObject[] arrObjects;
	private bool canGrow;

	public GameObjectPool(GameObject[] objects, bool canGrow)
	{
		arrObjects = objects;
		this.canGrow = canGrow;
	}

	/// <summary>
	/// Takes a random free member, places and activates it.
	/// </summary>
	public GameObject SpawnRandom(Vector3 position, Quaternion rotation)
	{
		System.Collections.Generic.List<GameObject> free = new System.Collections.Generic.List<GameObject>();
		foreach (GameObject go in arrObjects)
		{
			if (!go.activeSelf)
				free.Add(go);
		}
		return Place(free.Count > 0 ? free[Random.Range(0, free.Count)] : Grow(), position, rotation);
	}

	/// <summary>
	/// Takes the next free member in order; with activateChildren its children come back too (e.g.
	/// the collected coins of a cash row).
	/// </summary>
	public GameObject Spawn(Vector3 position, Quaternion rotation, bool activateChildren)
	{
		GameObject go = System.Array.Find(arrObjects, item => !item.activeSelf) ?? Grow();
		if (go != null && activateChildren)
		{
			for (int i = 0; i < go.transform.childCount; i++)
				go.transform.GetChild(i).gameObject.SetActive(true);
		}
		return Place(go, position, rotation);
	}

	public void Destroy(GameObject go)
	{
		go.SetActive(false);
	}

	/// <summary>
	/// With none free, a growing pool adds a copy of its first member under the same name.
	/// </summary>
	private GameObject Grow()
	{
		if (!canGrow || arrObjects.Length == 0)
			return null;
		GameObject go = (GameObject)Object.Instantiate(arrObjects[0]);
		go.name = arrObjects[0].name;
		go.SetActive(false);
		System.Array.Resize(ref arrObjects, arrObjects.Length + 1);
		arrObjects[arrObjects.Length - 1] = go;
		return go;
	}

	private GameObject Place(GameObject go, Vector3 position, Quaternion rotation)
	{
		if (go == null)
			return null;
		// Placed before activation, so OnEnable records the spawn pose.
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.SetActive(true);
		return go;
	}
}
