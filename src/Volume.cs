/*
 * Toggles global audio with a sprite button and keeps the choice in the PlayerPrefs key Volume,
 * where 0 means sound on and 1 means muted. ChangeVolume maps the stored flag to the on index,
 * which sets AudioListener.volume and picks the sprite. ChangeKeyVoulume flips the stored flag,
 * then applies it through ChangeVolume. Start creates the key with 0 when it is missing.
 */
using UnityEngine;
using UnityEngine.UI;


public class Volume : MonoBehaviour {

    [SerializeField]
    private Sprite[] volume;
    /// <summary>
    /// Serves both as the sprite index and as the listener volume: 1 for sound, 0 for silence. The
    /// sprite array therefore needs at least two entries.
    /// </summary>
    int on = 1;

	// Use this for initialization
	void Start () {

        GetComponent<Image>().sprite = volume[on];

        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetInt("Volume", 0);
        }

        ChangeVolume();

         
	}

    public void ChangeVolume()
    {
        // A stored value other than 0 or 1 leaves on unchanged.
        if (PlayerPrefs.GetInt("Volume") == 1)
        {
           on = 0;
        }
        else if(PlayerPrefs.GetInt("Volume") == 0)
        {
            on = 1;
        }

        AudioListener.volume = on;

        GetComponent<Image>().sprite = volume[on];
    }

    

    public void ChangeKeyVoulume()
    {
        if (PlayerPrefs.GetInt("Volume") == 1)
        {
            PlayerPrefs.SetInt("Volume", 0);
        }
        else if (PlayerPrefs.GetInt("Volume") == 0)
        {
            PlayerPrefs.SetInt("Volume", 1);
        }

        ChangeVolume();

    }
}
