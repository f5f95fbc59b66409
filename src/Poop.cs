/*
 * Handles a dropped pellet: hitting an Enemy or Dog splats it, spawns a poof, plays a random hit
 * or bark clip and deactivates the target; touching Ground just removes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Poop : MonoBehaviour
{
	public GameObject Splatter;
	public AudioClip splatSound;
	public List<AudioClip> barkSounds;
	public List<AudioClip> manHitSounds;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.gameObject.tag.Equals("Enemy") ||
			other.gameObject.tag.Equals("Dog"))
		{
			// Destroy takes effect at frame end, so the code below still runs and can read this
			// transform.
			Destroy(gameObject);
			AudioSource.PlayClipAtPoint(splatSound, gameObject.transform.position, 1);

			GameObject go = Instantiate(Resources.Load("poof"), other.gameObject.transform.position, other.gameObject.transform.rotation) as GameObject;
			go.transform.parent = other.transform.parent;
			Destroy(go, 1f / 3f);

			if (other.gameObject.tag.Equals("Enemy"))
			{
				AudioSource.PlayClipAtPoint(manHitSounds[UnityEngine.Random.Range(0, manHitSounds.Count)], gameObject.transform.position, 1f);
			}
			else if (other.gameObject.tag.Equals("Dog"))
			{
				AudioSource.PlayClipAtPoint(barkSounds[UnityEngine.Random.Range(0, barkSounds.Count)], gameObject.transform.position, 1f);
			}

			Destroy(gameObject);

			// Deactivated rather than destroyed, so Scroll can re-enable it when its tile wraps.
			other.gameObject.SetActive(false);
		}
		else if (other.gameObject.tag.Equals("Ground"))
		{
			Destroy(gameObject);
		}
	}
}
