/*
 * Dims the poop and antidote icons to 30% opacity while their GameManager counts are zero or less,
 * and shows them fully opaque otherwise. This is checked every frame.
 */
using UnityEngine;

public class OverlayControls : MonoBehaviour {
    public SpriteRenderer antidoteIcon;
    public SpriteRenderer poopIcon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.Instance.Poop <=0 ){
            // Color is a struct, so it is copied, changed and assigned back; setting
            // poopIcon.color.a directly would not compile.
            Color newColor = poopIcon.color;
            newColor.a = 0.3f;
            poopIcon.color = newColor;
        }
        else
        {
            Color newColor = poopIcon.color;
            newColor.a = 1.0f;
            poopIcon.color = newColor;
        }

        if (GameManager.Instance.Antidote <= 0)
        {
            Color newColor = antidoteIcon.color;
            newColor.a = 0.3f;
            antidoteIcon.color = newColor;
        }
        else
        {
            Color newColor = antidoteIcon.color;
            newColor.a = 1.0f;
            antidoteIcon.color = newColor;
        }
    }

}
