/*
 * Handles pickups and enemies touching the player or a poop. When the player triggers it,
 * GobbleValue is parsed, divided by Difficulty, added as points and shown as floating text through
 * LevelManager. Berries, flowers and grubs also add 1, 5 or 3 berries, and poison adds one poop.
 * Every player touch then spawns a poof, plays the configured clips and may spawn a leaf, and the
 * object is hidden unless its type is Enemy. A poop hitting an Enemy-type object scores its value
 * and adds time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Pairs a clip with its own playback volume so one pickup can list several sounds in the
/// inspector.
/// </summary>
[Serializable]
public class AudioClips
{

    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume = 1f;

}

public class Gobble : MonoBehaviour {
    public bool emmitLeafs = false;

    public List<AudioClips> audioClips;

    public Color textColor = new Color32(255, 247, 145, 178);
    public GobbleType gobbleType = GobbleType.Berry;
    public string GobbleValue ="10";
    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            int value = 0;
            switch(gobbleType)
            {
                    
                case GobbleType.Message:
                    // Message types show GobbleValue as plain text, without parsing it or changing
                    // any counter.
                    LevelManager.Instance.AddPoints(GobbleValue,  gameObject.transform.position, textColor);
                    break;
                case GobbleType.Berry:
                    if (Int32.TryParse(GobbleValue, out value))
                    {
                        // Integer division: a value of 10 at Difficulty 3 gives 3 points, and the
                        // floating text reads +3.
                        value =  value / GameManager.Instance.Difficulty;
                        GameManager.Instance.AddBerry(1);
                        GameManager.Instance.AddPoints(value);
                        LevelManager.Instance.AddPoints("+"+value.ToString(), gameObject.transform.position, textColor);
                    }
                break;
                case GobbleType.Flower:
                        if (Int32.TryParse(GobbleValue, out value))
                        {
                        value = value / GameManager.Instance.Difficulty;
                        GameManager.Instance.AddBerry(5);
                            GameManager.Instance.AddPoints(value);
                        LevelManager.Instance.AddPoints("+" + value.ToString(), gameObject.transform.position, textColor);
                    }
                        break;
                case GobbleType.Poison:
                        if (Int32.TryParse(GobbleValue, out value))
                        {
                        value = value / GameManager.Instance.Difficulty;
                        GameManager.Instance.AddPoop(1);
                            GameManager.Instance.AddPoints(value);
                        LevelManager.Instance.AddPoints("+" + value.ToString(), gameObject.transform.position, textColor);
                        // The POISIONED text appears only when no antidote is held, and it is only
                        // text; this method changes no lives here.
                        if (GameManager.Instance.Antidote== 0){
                                LevelManager.Instance.AddPoints("POISIONED", gameObject.transform.position + new Vector3(2, 1, 0), new Color32(255, 105, 71, 178)); }
                        }
                        break;
                    case GobbleType.Grubs:
                        if (Int32.TryParse(GobbleValue, out value))
                        {
                        value = value / GameManager.Instance.Difficulty;
                        GameManager.Instance.AddBerry(3);
                            GameManager.Instance.AddPoints(value);
                        LevelManager.Instance.AddPoints("+" + value.ToString(), gameObject.transform.position + new Vector3(2, 1, 0), textColor);
                        }
                        break;
                default:
                    break;

           }
            // Poison poofs are tinted light green; all other types stay white.
            if (gobbleType==GobbleType.Poison) {
                LoadPoof(gameObject.transform.position, new Color(0.5f, 1f, 0.5f));
            } else
            {
                LoadPoof(gameObject.transform.position, Color.white);
            }
            foreach (AudioClips clip in audioClips)
            {
                // Entries with no clip are skipped, so empty slots in the list are allowed.
                if (clip.clip != null)
                {
                    AudioSource.PlayClipAtPoint(clip.clip, gameObject.transform.position, clip.volume);
                }
            }
            if (emmitLeafs)
            {
                GameObject leaf = (GameObject.Instantiate(Resources.Load("Leaf"), gameObject.transform.position, Quaternion.identity) as GameObject);
                // The new leaf ignores the collider of whatever touched this object, so the two
                // never collide.
                Physics2D.IgnoreCollision(leaf.GetComponent<Collider2D>(), other.gameObject.GetComponent<Collider2D>(), true);
            }
            

            // Enemy objects stay active after touching the player, so a poop can still hit them.
            if (gobbleType!= GobbleType.Enemy)
            {
                gameObject.SetActive(false); 
            }
 
        } else if (other.tag.Equals("Poop"))
        {
            int value = 0;
            switch (gobbleType)
            {
                case GobbleType.Enemy:
                    if (Int32.TryParse(GobbleValue, out value))
                    {
                        value = value / GameManager.Instance.Difficulty;
                        GameManager.Instance.AddPoints(value);
                        // The time bonus grows with difficulty while points shrink: a value of 10
                        // at Difficulty 2 gives 5 points and 10 extra seconds.
                        GameManager.Instance.timeLeft += 5 * GameManager.Instance.Difficulty;
                        LevelManager.Instance.AddPoints("+" + value.ToString(), gameObject.transform.position, textColor);
                    }
                    break;
                default:
                    break;

            }
        }
    }

    public GameObject LoadPoof(Vector3 position, Color color)
    {
        // Loads the poof prefab from Resources on each call and tints its sprite, then hands the
        // spawned object back to the caller.
        GameObject poof = GameObject.Instantiate(Resources.Load("poof"), position, Quaternion.identity) as GameObject;
        poof.GetComponent<SpriteRenderer>().color = color;
        return poof;
    }
    
}
