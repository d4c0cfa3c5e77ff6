/*
 * Main menu button handlers. PlayGame loads scene 1, and the other three open external pages
 * through Application.OpenURL.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
   
    public void PlayGame()
    {
        Application.LoadLevel(1);
    }

    public void MoreGame()
    {
        Application.OpenURL("market://search?q=pub:valvoBex");
    }
    public void Rate()
    {
        Application.OpenURL("market://details?id=com.alrenor.zombiebarrettshooting");
    }

    public void Website()
    {
        Application.OpenURL("http://valvobex.com");
    }
	
	
}
