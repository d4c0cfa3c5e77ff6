/*
 * Makes sure four persistent PlayerPrefs entries exist on Awake: money, max level, current level
 * and unlocked car. If any one key is missing, all four are rewritten with defaults and
 * PlayerPrefs.Save flushes them. Otherwise the stored values are copied into the private data
 * struct. The struct and its loading are private to this class.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

    private struct Data
    {
        public float f_Money;
        public int i_MaxLevel;
        public int i_CurrentLevel;
        public string s_UnlockedCar;
        
    }

    

    /// <summary>
    /// Holds the PlayerPrefs key strings so that Load, Create and Check all use the same names.
    /// Awake assigns them before any of those methods run.
    /// </summary>
    private struct DataName
    {
        public string money;
        public string maxlevel;
        public string currentlevel;
        public string unlockedcar;
        
        
    }

    private Data data;
    private DataName dataName;


    void Awake()
    {
       
        dataName.money = "money";
        dataName.maxlevel = "maxlevel";
        dataName.currentlevel = "currentlevel";
        dataName.unlockedcar = "unlockedcar";

        
        
        // Must come after the key assignments above, since Check looks the keys up by these
        // strings.
        if (!Check())
        {
            Create();
            Save();
        }
        else {

            Load(ref data);
        }

		
    }

    /// <summary>
    /// Takes the struct by ref so the caller's field is filled in; a struct passed by value would
    /// only update a copy.
    /// </summary>
    void Load(ref Data _data)
    {
        _data.f_Money = PlayerPrefs.GetFloat(dataName.money);
        _data.i_MaxLevel = PlayerPrefs.GetInt(dataName.maxlevel);
        _data.i_CurrentLevel = PlayerPrefs.GetInt(dataName.currentlevel);
        _data.s_UnlockedCar = PlayerPrefs.GetString(dataName.unlockedcar);
        
    }

    void Save()
    {
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Defaults are money 0, max and current level 1, and the unlocked car string "1". Awake calls
    /// Save right afterwards so they persist.
    /// </summary>
    void Create()
    {
        PlayerPrefs.SetFloat(dataName.money, 0);
        PlayerPrefs.SetInt(dataName.maxlevel, 1);
        PlayerPrefs.SetInt(dataName.currentlevel, 1);
        PlayerPrefs.SetString(dataName.unlockedcar,"1");
        
    }

    /// <summary>
    /// Returns false as soon as any one key is missing, so a partial set of keys makes Awake
    /// rewrite all four through Create.
    /// </summary>
    bool Check()
    {



        if (!PlayerPrefs.HasKey(dataName.money))
        {
            return false;
        }
        else if (!PlayerPrefs.HasKey(dataName.maxlevel))
        {
            return false;
        }
        else if (!PlayerPrefs.HasKey(dataName.currentlevel))
        {
            return false;
        }
        else if (!PlayerPrefs.HasKey(dataName.unlockedcar))
        {
            return false;
        }
        
            return true;

        
    }
}
