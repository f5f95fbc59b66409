/*
 * Once this object touches something tagged Ground, its sprite fades a little each frame, and the
 * object is destroyed two seconds later.
 */
using UnityEngine;

public class Fade : MonoBehaviour {
    private bool collided = false;

    [Range(0f, 1f)]
    public float fadeAmount = 0.5f;
    // Use this for initialization
    void Start () {
    
    
    }
	
	// Update is called once per frame
	void Update () {
        if (collided)
        {
            // Alpha drops by fadeAmount per second, so at 0.5 the two seconds remove a full 1.0 of
            // alpha.
            Color fade = new Color(0f, 0f, 0f, fadeAmount * Time.deltaTime);
            gameObject.GetComponent<SpriteRenderer>().material.color -= fade;
       }
    }

    void OnCollisionEnter2D(Collision2D collider) {
        if (collider.gameObject.tag.Equals("Ground"))
        {
            collided = true;
            Destroy(gameObject, 2f);
        }
    }
}
