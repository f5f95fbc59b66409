/*
 * Knocks this cloud away when the player hits it: physics takes over, a force pushes it down and
 * to the right, and it tilts.
 */
using UnityEngine;

public class EnemyCloud : MonoBehaviour {
    // Use this for initialization

    void Start () {
    }

    void OnCollisionEnter2D(Collision2D collider) {
        if (collider.gameObject.tag.Equals("Player")) {
            Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();
            // Kinematic bodies ignore AddForce, so this has to be switched off first.
            rb.isKinematic = false;
            rb.AddForce(new Vector3(50.0f, -30.0f, 0.0f));
            gameObject.transform.Rotate(new Vector3(0f, 0f, -25.0f));

        }
    }

    // Update is called once per frame
    void Update () {
        
    }
}
