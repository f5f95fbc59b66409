using UnityEngine;

public class EnemyScroll : MonoBehaviour {

	[Range(0,10)]
	public float scrollSpeed = 1f;
	float spriteWidth = 16f;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		float xvalue = -1;

		// Translate works in local space. A sprite flipped about Y needs the opposite sign to keep
		// moving left in world space.
		if(gameObject.transform.rotation.y != 0)
		{
			xvalue = 1;
		}

		gameObject.transform.Translate(new Vector2(xvalue * scrollSpeed * Time.deltaTime, 0));
	}

	void OnTriggerEnter2D(Collider2D other)
	{

	}
}
