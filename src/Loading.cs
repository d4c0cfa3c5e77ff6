/*
 * Persists across scene loads and loads scene 2 one second after Awake. Update raises a private
 * percentage by 100 per second up to 90, then snaps it to 100 once scene 2 is the loaded level.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
    
    private float m_Percent;
	
    void Awake () {

        StartCoroutine(Gaming());
        // Kept alive across the load so Update can see scene 2 arrive. UIManager.Awake destroys
        // any object tagged loading shortly after the new scene starts.
        DontDestroyOnLoad(this.gameObject);
	}

    IEnumerator Gaming()
    {
        
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(2);



    }
	// Update is called once per frame
	void Update () {

        if (m_Percent >= 100) return;

        // At 60 fps each frame adds about 1.67, so 90 is passed after roughly 0.9 seconds. The
        // last step can go slightly past 90.
        if (m_Percent < 90)
        {
            m_Percent += Time.deltaTime * 100;
                    
        }

        if (Application.loadedLevel == 2)
        {
            m_Percent = 100;
        }
        
        if (m_Percent >= 100)
        {

            m_Percent = 100;            

        }
	}

    public void Website()
    {
        Application.OpenURL("http://valvobex.com");
    }

    private void DisableLoading()
    {
        
    }
}
