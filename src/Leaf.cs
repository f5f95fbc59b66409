using UnityEngine;

public class Leaf : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Leaves freeze in place once the player is dead.
        if (!LevelManager.Instance.isPlayerDead)
        {
            gameObject.transform.Translate(new Vector2(-3f * GameManager.Instance.scrollSpeedBoost * Time.deltaTime, 0f));
        }
    }

}
