/*
 * Moves a tile horizontally, scaled by GameManager's speed boost, and freezes while the player is
 * dead. Past x = -16 it jumps ahead by spriteWidth times three, optionally reactivating its
 * children, and after maxScrolls wraps hands off to BackgroundLayer or destroys itself.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
	[HideInInspector]
	public int scrollCount = 0;
	public bool useDifficulty = false;

	public int maxScrolls = 1;

	[Range(0, 10)]
	public float scrollSpeed = 1f;

	public bool reActivate = true;
	int numberoftiles = 3;

	float spriteWidth = 16f;

	// Use this for initialization
	void Start()
	{
		if (useDifficulty)
		{
			// Difficulty 3 gives 2.25, so the jump is 36 × 3 = 108; difficulty 1 gives 0.75,
			// clamped to 1, a jump of 48.
			float difficulty = GameManager.Instance.Difficulty * 0.75f;
			if (difficulty <= 1) { difficulty = 1; }
			spriteWidth *= difficulty;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (!LevelManager.Instance.isPlayerDead)
		{
			float xvalue = -1;

			// Translate works in local space, so a tile turned 180 degrees about y with xvalue 1
			// still moves the same way on screen.
			if (gameObject.transform.rotation.y != 0)
			{
				xvalue = 1;
			}

			gameObject.transform.Translate(new Vector2(xvalue * scrollSpeed * GameManager.Instance.scrollSpeedBoost * Time.deltaTime, 0));

			if (gameObject.transform.position.x <= -16f)
			{
				gameObject.transform.position = new Vector2(gameObject.transform.position.x + (spriteWidth * numberoftiles), gameObject.transform.position.y);
				
				if(reActivate)
				{
					SetActiveRecursively(gameObject, true);
				}

				scrollCount++;

				if (scrollCount == maxScrolls)
				{
					scrollCount = 0;

					BackgroundLayer layer = gameObject.GetComponent<BackgroundLayer>();
					if (layer != null)
					{
						layer.LoadNextTile(gameObject);
					}
					else
					{
						Destroy(gameObject);
					}
				}
			}
		}
	}

	public static void SetActiveRecursively(GameObject rootObject, bool active)
	{
		rootObject.SetActive(active);

		foreach (Transform childTransform in rootObject.transform)
		{
			SetActiveRecursively(childTransform.gameObject, active);
		}
	}
}
