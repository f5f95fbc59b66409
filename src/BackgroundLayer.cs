using UnityEngine;

public class BackgroundLayer : MonoBehaviour
{
	public GameObject nextTile;

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Swaps the finished tile go for a fresh nextTile under the same parent. With no nextTile the
	/// layer simply ends.
	/// </summary>
	public void LoadNextTile(GameObject go)
	{
		if (nextTile != null)
		{
			GameObject tile = Instantiate(nextTile, gameObject.transform.position, nextTile.transform.rotation) as GameObject;
			tile.transform.parent = gameObject.transform.parent;
		}

		Destroy(go);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
