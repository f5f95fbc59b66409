/*
 * Holds the game state that lasts across scenes: the first instance survives scene loads and
 * becomes Instance, and any later copy destroys itself. Points, poop, berries, antidote and lives
 * change only through the Add methods. Poop, antidote and lives never go below zero. Reset starts
 * a new run unless doReset was turned off. Only HighScore is saved, as one 32-bit integer in a
 * file under the persistent data path; it is read at Start and written by SaveData.
 */
using System.IO;
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager Instance {get; private set;}

    public int HighScore { get; private set;}
    public int Points { get; private set;}
    public int Poop { get; private set; }
    public int Berries { get; private set; }
    public int Antidote { get; private set; }
    public int Lives { get; private set; }
    public int LevelLoads { get; set; }
    public bool ShowAd { get; set; }
    public int Difficulty { get; set; }

    public float timeLeft;
    public bool finishedVideo;
    public bool forcedVideos = true;
    public bool doReset = true;

    public float scrollSpeedBoost = 1f;


    // Use this for initialization
    void Awake() {
        if (Instance == null)
        {
            Difficulty = 1;
            ShowAd = true;
            forcedVideos = true;
            DontDestroyOnLoad (gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy (gameObject);

        }
    }
   
    void Start ()
    {
        LoadData();
    }

    public void LoadLevel(string levelname) {
        if (UnityAdsHelper.isShowing || string.IsNullOrEmpty(levelname)) {
            return;
        }
        Application.LoadLevel(levelname);
    }

    public void AddTime(float t) {
        timeLeft += t;
    }
    public void AddLife(int life)
    {
        Lives += life;
        if (Lives <0 ) {
            Lives = 0;
        }
    }

    public void AddAntidote(int a)
    {
        Antidote += a;
        if (Antidote < 0)
        {
            Antidote = 0;
        }
    }

    public void AddPoints(int points){
        Points += points;
        // HighScore only ever follows Points upward, and Reset zeroes Points but leaves HighScore
        // alone.
        if (Points > HighScore)
        {
            HighScore = Points;
        }
    }

    public void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void AddPoop(int value)

    {
        this.Poop += value;
        if (this.Poop < 0)
        {
            this.Poop = 0;
        }
    }

    public void AddBerry(int value)
    {
        Berries += value;
        if (Berries >= 10)
        {
            // Every ten berries become one poop: 7 berries plus 5 gives 12, which adds 1 poop and
            // leaves 2.
            AddPoop(Berries/10);
            Berries = Berries % 10;
        }
    }

    public void Reset()
    {
        // A skipped reset re-arms itself, so only the first call after doReset is set false is
        // skipped.
        if (!doReset)
        {
            doReset = true;
            return;
        }
        Points = 0;
        Poop = 0;
        Berries = 0;
        timeLeft = 15f;
        Antidote = 0;
        Lives = 0;
        LevelLoads++;
    }

    // Load Data
    public bool LoadData()
    {
        FileStream fs = File.Open(Application.persistentDataPath + "/SavedGameData.dat", FileMode.OpenOrCreate);
        // An empty or newly created file leaves HighScore at its current value.
        if (fs.Length > 0)
        { 
            using (BinaryReader br = new BinaryReader(fs))
            {
                HighScore = br.ReadInt32();
                br.Close();
            }
        }
        fs.Close();
        return true;
    }

    // Save Data
    public void SaveData()
    {
        using (BinaryWriter writer = new BinaryWriter(File.Open(Application.persistentDataPath + "/SavedGameData.dat", FileMode.OpenOrCreate)))
        {
            writer.Write(HighScore);
            writer.Close();
        }
    }
}
