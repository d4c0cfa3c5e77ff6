/*
 * Holds the current game status as a plain value that the public methods write and GetGameStatus
 * returns, and mirrors the player's counters from PlayerPrefs. On startup it writes fresh values
 * for score, wave, heart, kill count and bullets into PlayerPrefs. Every frame, Update reads four
 * of them back into fields for the getters. EnableSpawner reads the stored wave and reconfigures
 * the serialized spawners: each wave method enables the spawners whose GameObject tag is in its
 * set of directions, disables the rest, and sets a random spawn time and a per-wave MaxObject.
 * Setting a status here only records it; UIManager.Manager polls it each frame and acts on it.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    /// <summary>
    /// UIManager.Manager switches on these values. Ready does nothing there, Start and Resume hide
    /// the pause dialog, and Success shows the completed dialog.
    /// </summary>
    public enum GameStatus
    {
        Ready = 0,
        Start = 1,
        Over = 2,
        Pause = 3,
        Restart = 4,
        Resume = 5,
        Exit = 6,
        Success =7
        
    }

    /// <summary>
    /// Written by the setters and SetStatus, and read back only through GetGameStatus.
    /// </summary>
    private GameStatus sys_GameStatus;
    
    /// <summary>
    /// Together with score, bullet and heart, this is a cached copy of a PlayerPrefs value that
    /// SetData refreshes every frame.
    /// </summary>
    private int numberKilled;
    
    private int score;
    
    private int bullet;

    /// <summary>
    /// Zero-based index read from PlayerPrefs only in EnableSpawner; GetWave adds one for display.
    /// </summary>
    private int wave;

    private int heart;

    /// <summary>
    /// Every element must be assigned, because each wave method dereferences every entry and reads
    /// its GameObject tag.
    /// </summary>
    [SerializeField]
    private EnemySpawner[] spawner;

    private Mission m_Mission;

    /// <summary>
    /// Repeats the PlayerPrefs reset done in Awake and sets the initial status to Ready.
    /// </summary>
    private void Start()
    {
        sys_GameStatus = GameStatus.Ready;
        m_Mission = new Mission();
        numberKilled = 0;
        score = 0;
        CheckPlayerPrefs();

    }

    /// <summary>
    /// Unity runs all Awake calls before any Start, so Start methods in the scene read the reset
    /// values.
    /// </summary>
    private void Awake()
    {
        
        score = 0;
        numberKilled = 0;
        CheckPlayerPrefs();
    }

    /// <summary>
    /// Pulling the counters every frame lets the getters reflect values that other components write
    /// into PlayerPrefs.
    /// </summary>
    private void Update()
    {
        SetData();
    }

    /// <summary>
    /// Overwrites the stored run state without checking it: score 0, wave 0, five hearts, no kills
    /// and ten bullets. Because wave goes back to 0, loading this scene always starts from the
    /// first wave.
    /// </summary>
    private void CheckPlayerPrefs()
    {
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("wave", 0);
        PlayerPrefs.SetInt("heart", 5);
        PlayerPrefs.SetInt("numberKilled", 0);
        PlayerPrefs.SetInt("bullet", 10);
    }

    /// <summary>
    /// Wave is not read here; only EnableSpawner reads it.
    /// </summary>
    private void SetData()
    {
        numberKilled = PlayerPrefs.GetInt("numberKilled");
        heart = PlayerPrefs.GetInt("heart");
        bullet = PlayerPrefs.GetInt("bullet");
        score = PlayerPrefs.GetInt("score");
    }

    /// <summary>
    /// Dispatches on the stored zero-based wave. Any value outside 0 to 9, such as -1 or 10, falls
    /// back to the Wave0 setup.
    /// </summary>
    public void EnableSpawner()
    {
        wave = PlayerPrefs.GetInt("wave");        
        switch (wave)
        {
            case 0:
                Wave0();
                break;
            case 1:
                Wave1();
                break;
            case 2:
                Wave2();
                break;
            case 3:
                Wave3();
                break;
            case 4:
                Wave4();
                break;
            case 5:
                Wave5();
                break;
            case 6:
                Wave6();
                break;
            case 7:
                Wave7();
                break;
            case 8:
                Wave8();
                break;
            case 9:
                Wave9();
                break;
            default:
                Wave0();
                break;
        }
    }

    public GameStatus GetGameStatus()
    {
        return sys_GameStatus;
    }

    public void StartGame()
    {
        sys_GameStatus = GameStatus.Start;

    }

    public void Ready()
    {
        sys_GameStatus = GameStatus.Ready;
    }

    public void Pause()
    {
        sys_GameStatus = GameStatus.Pause;
    }

    public void Resume()
    {
        sys_GameStatus = GameStatus.Resume;
    }

    /// <summary>
    /// Unfreezes time, because Time.timeScale persists across scene loads and Pause or Over may
    /// have set it to 0 before UIManager.Manager reloads the scene.
    /// </summary>
    public void Restart()
    {
        sys_GameStatus = GameStatus.Restart;
        
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;

        }

    }

    /// <summary>
    /// Unfreezes time for the same reason as Restart, before UIManager.Manager loads scene 0.
    /// </summary>
    public void Exit()
    {
        sys_GameStatus = GameStatus.Exit;

        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;

        }
    }

    public void Over()
    {
        sys_GameStatus = GameStatus.Over;
    }

    public int GetZombieKilled()
    {
        return numberKilled;
    }

    public int GetScore()
    {
        return score;
    }

    /// <summary>
    /// Converts the zero-based stored wave to the number shown in the HUD. For example, a stored 4
    /// displays as 5 of "/10".
    /// </summary>
    public int GetWave()
    {
        return wave+1;
    }

    public int GetBullet()
    {
        return bullet;
    }
    
    public int GetHeart()
    {
        return heart;
    }

    /// <summary>
    /// UIManager.UpdateTime uses this to set Over, Start or Success directly.
    /// </summary>
    public void SetStatus(GameStatus gamestatus)
    {
        sys_GameStatus = gamestatus;
    }

    /// <summary>
    /// Only spawners tagged front run, each with MaxObject 1. Random.Range(1, 5) with int arguments
    /// excludes the upper bound, so the spawn time is 1 to 4.
    /// </summary>
    private void Wave0()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;

                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 1;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Front and back spawners run, one object each.
    /// </summary>
    private void Wave1()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front") || spawner[i].gameObject.tag.Equals("back"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;
                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 1;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }

    }

    /// <summary>
    /// Front and left spawners run, one object each.
    /// </summary>
    private void Wave2()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front") || spawner[i].gameObject.tag.Equals("left"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;
                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 1;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }

    }

    /// <summary>
    /// Front, left and right spawners run, one object each.
    /// </summary>
    private void Wave3()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front") || spawner[i].gameObject.tag.Equals("left") || spawner[i].gameObject.tag.Equals("right"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;
                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 1;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Every spawner runs regardless of tag, still with one object each.
    /// </summary>
    private void Wave4()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (!spawner[i].enabled)
            {
                spawner[i].enabled = true;
            }
            spawner[i].TimeSpawn = Random.Range(1, 5);
            spawner[i].MaxObject = 1;
        }
    }

    /// <summary>
    /// Front and back spawners again, but MaxObject rises to 2.
    /// </summary>
    private void Wave5()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front") || spawner[i].gameObject.tag.Equals("back"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;
                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 2;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }

    }

    /// <summary>
    /// Front and right spawners run, with MaxObject 2.
    /// </summary>
    private void Wave6()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front") || spawner[i].gameObject.tag.Equals("right"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;
                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 2;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Front, right and back spawners run, with MaxObject 2.
    /// </summary>
    private void Wave7()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (spawner[i].gameObject.tag.Equals("front") || spawner[i].gameObject.tag.Equals("right") || spawner[i].gameObject.tag.Equals("back"))
            {
                if (!spawner[i].enabled)
                {
                    spawner[i].enabled = true;
                }
                spawner[i].TimeSpawn = Random.Range(1, 5);
                spawner[i].MaxObject = 2;
            }
            else
            {
                spawner[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Every spawner runs with MaxObject 2.
    /// </summary>
    private void Wave8()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (!spawner[i].enabled)
            {
                spawner[i].enabled = true;
            }
            spawner[i].TimeSpawn = Random.Range(1, 5);
            spawner[i].MaxObject = 2;
        }
    }
    
    /// <summary>
    /// In the final wave every spawner runs with MaxObject 3, and Random.Range(1, 7) widens the
    /// integer spawn time to 1 through 6.
    /// </summary>
    private void Wave9()
    {
        for (int i = 0; i < spawner.Length; i++)
        {
            if (!spawner[i].enabled)
            {
                spawner[i].enabled = true;
            }
            spawner[i].TimeSpawn = Random.Range(1, 7);
            spawner[i].MaxObject = 3;
        }
    }
}
