/*
 * Grows this object each frame until its x scale passes maxScale, then destroys it, while
 * scrolling it left at four units per second times scrollSpeedBoost.
 */
using UnityEngine;

public class GrowCanvas : MonoBehaviour {

    public float growthRate = 0.1f;
    public float maxScale = 0.5f;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        float scale = growthRate * Time.deltaTime;
        if (gameObject.transform.localScale.x > maxScale)
        {
            Destroy(gameObject);
        } else
        {
            gameObject.transform.localScale += new Vector3(scale, scale, 0);
        }
        gameObject.transform.Translate(new Vector2(-4f * GameManager.Instance.scrollSpeedBoost * Time.deltaTime, 0f));   
    }
}
