/*
 * Forces a fixed orthographic size on the main camera at start and every frame.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {

	void Start () {

		Camera.main.orthographicSize = 6.115575f;

	}

	void Update()
	{
		Camera.main.orthographicSize = 6.115575f;
	}

}
