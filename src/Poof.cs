using UnityEngine;

public class Poof : MonoBehaviour
{
	public float xVector = -4f;

	// Use this for initialization
	void Start()
	{
		// The effect lasts a third of a second.
		Destroy(gameObject, 0.3333f);
	}

	// Update is called once per frame
	void Update()
	{
		// Drifts with the scenery and stops when the player dies, as Scroll does.
		if (!LevelManager.Instance.isPlayerDead)
		{
			gameObject.transform.Translate(new Vector2(xVector * GameManager.Instance.scrollSpeedBoost * Time.deltaTime, 0));
		}
	}
}
