using UnityEngine;
using UnityEngine.UI;

public class ShadowFont : MonoBehaviour
{
	public Text left, right, top, bottom;
	Text mainText;

	// Use this for initialization
	void Start()
	{
		mainText = gameObject.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update()
	{
		// Copies the main text every frame so the four shadow copies stay in sync. All four must
		// be assigned.
		left.text = right.text = top.text = bottom.text = mainText.text;
	}
}
