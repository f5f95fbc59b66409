/*
 * Drives the bird each frame: Update ends poison after ten seconds, loops the running sound while
 * grounded, reads the mouse through HandleInput and copies state flags into the Animator.
 * Collision and trigger callbacks send deadly contacts to LevelManager.KillPlayer and poison
 * contacts to PoisonPlayer. PlayerPoop spends a poop from GameManager and starts a coroutine that
 * launches the dropping.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

public class Player : MonoBehaviour
{
	public float moveSpeed = 1f;
	
	public GameObject sweatSprite;
	public GameObject poopSprite;
	public AudioClip poopSound;

	/// <summary>
	/// Set only by Kill; once true, Update ignores input and shows the dead animation state.
	/// </summary>
	public bool IsDead { get; private set; }

	Animator animator;

	bool isPoisoned;
	bool walking;
	bool flapping;
	bool falling;
	bool electrified;
	GameObject sweatObject;
	float sweatStartTime;
	bool pooping;

	// Use this for initialization
	void Start()
	{
		// Cleared on start because Scroll and Poof read this shared flag to decide whether to
		// move.
		LevelManager.Instance.isPlayerDead = false;
		animator = GetComponent<Animator>();
	}

	public void Kill(LevelManager.DeathType type)
	{
		gameObject.GetComponent<Collider2D>().enabled = false;
		gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		IsDead = true;
		LevelManager.Instance.isPlayerDead = true;

		// Only a poof death removes the bird; other types leave it in place for Update's dead
		// branch.
		if (type == LevelManager.DeathType.poof)
		{
			GameObject go = Instantiate(Resources.Load("poof"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
			Destroy(go, 0.3333f);
			Destroy(gameObject);
		}
	}

	public void PoisonPlayer()
	{
		// A held antidote is spent instead of poisoning, but the sweat timer and sprite below
		// still apply.
		if (GameManager.Instance.Antidote == 0)
		{
			isPoisoned = true;
		}
		else
		{
			GameManager.Instance.AddAntidote(-1);
		}

		sweatStartTime = Time.time;

		if (sweatSprite != null)
		{
			Vector3 sweatPosition = gameObject.transform.position;
			sweatPosition.x -= 0.25f;
			sweatPosition.y -= 0.3f;

			// Replacing the old sweat keeps one sprite at a time, and the restarted timer extends
			// the ten seconds.
			if (sweatObject != null)
			{
				Destroy(sweatObject);
			}

			sweatObject = Instantiate(sweatSprite, sweatPosition, gameObject.transform.rotation) as GameObject;
			sweatObject.name = "PosionSweat";
			sweatObject.transform.parent = gameObject.transform;
		}
        PlayAudioFile("Chirp01");
	}

	void OnCollisionEnter2D(Collision2D collider)
	{
		if (collider.gameObject.tag.Equals("Cloud") || collider.gameObject.tag.Equals("Dog"))
		{
			LevelManager.Instance.KillPlayer(LevelManager.DeathType.poof);
		}
		else if (collider.gameObject.tag.Equals("Ground"))
		{
			walking = true;
		}
		else if (collider.gameObject.tag.Equals("Electric"))
		{
			electrified = true;
			LevelManager.Instance.KillPlayer(LevelManager.DeathType.electrified);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("Enemy"))
		{
			LevelManager.Instance.KillPlayer(LevelManager.DeathType.poof);
		}
		else if (other.gameObject.tag.Equals("Poison"))
		{
			PoisonPlayer();
		}
	}

	public void PlayerPoop()
	{
		// The flag stays set for half a second per drop, so repeated calls in that window do
		// nothing.
		if (pooping)
		{
			return;
		}

		if (GameManager.Instance.Poop >= 1)
		{
			AudioSource.PlayClipAtPoint(poopSound, gameObject.transform.position, 0.7f);
			GameManager.Instance.AddPoop(-1);
			StartCoroutine(Poop());
		}
	}

	IEnumerator Poop()
	{
		if (poopSprite != null)
		{
			pooping = true;
			GameObject poo = Instantiate(poopSprite, gameObject.transform.position - new Vector3(0.4f, 0.4f, 0), gameObject.transform.rotation) as GameObject;
			Rigidbody2D rb = poo.GetComponent<Rigidbody2D>();
			rb.AddForce(new Vector2(200, 0));
			yield return new WaitForSeconds(0.5f);
			pooping = false;
		}
	}

	void HandleInput()
	{
		flapping = false;
		falling = false;

		if (gameObject.GetComponent<Rigidbody2D>().velocity.normalized.y < 0)
		{
			falling = true;
		}

		if (Input.GetKey(KeyCode.Mouse0))
		{
			float vel = 0;
			// Poisoned lift is half the normal force: at a deltaTime of 0.02 that is 6 instead of
			// 12.
			if (isPoisoned) { vel += 300 * Time.deltaTime; }
			else { vel = 600 * Time.deltaTime; }

			GetComponent<Rigidbody2D>().AddForce(Vector2.up * vel);

			walking = false;
			flapping = true;
			falling = false;
            PlayAudioFile("flap01");
		}

		animator.SetBool("flapping", flapping);
		animator.SetBool("falling", falling);
	}

	// Update is called once per frame
	void Update()
	{
		if (!IsDead)
		{
			// Poisoned at time 5, the effect and sweat end on the first frame at time 15 or later.
			if ((isPoisoned || sweatObject != null) && Time.time >= sweatStartTime + 10)
			{
				isPoisoned = false;

				if (sweatObject != null)
				{
					Destroy(sweatObject);
				}
			}

			if (walking) { PlayAudioFile("running"); } else { StopAudioFile("running"); }
            HandleInput();
			animator.SetBool("walking", walking);
			animator.SetBool("poisoned", isPoisoned);
			animator.SetBool("electrified", electrified);
		}
		else
		{
			// A death type that leaves the bird in place shows the electrified state.
			animator.SetBool("walking", false);
			animator.SetBool("poisoned", false);
			animator.SetBool("flapping", false);
			animator.SetBool("falling", false);
			animator.SetBool("electrified", true);
		}
	}

	#region Audio
	public void PlayAudioFile(string clipName)
	{
		try
		{
			// Single throws when no child, or more than one, holds the named clip; the catch only
			// logs it, so gameplay continues.
			AudioSource audio = gameObject.GetComponentsInChildren<AudioSource>().Where(t => t.clip.name.Equals(clipName)).Single();
			// Skipping a playing clip lets Update call this every frame without restarting the
			// running loop.
			if (!audio.isPlaying)
			{
				audio.Play();
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Playing Audio File: " + e.ToString());
		}
	}

	public void StopAudioFile(string clipName)
	{
		try
		{
			AudioSource audio = gameObject.GetComponentsInChildren<AudioSource>().Where(t => t.clip.name.Equals(clipName)).Single();
			if (audio.isPlaying)
			{
				audio.Stop();
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error Playing Audio File: " + e.ToString());
		}
	}

	#endregion
}
