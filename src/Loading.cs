using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
    
    private float M_Percent;
	
    void Awake () {

        StartCoroutine(Gaming());
        DontDestroyOnLoad(this.gameObject);
	}

    IEnumerator Gaming()
    {
        
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(2);



    }
	// Update is called once per frame
	void Update () {

        if (M_Percent >= 100) return;

        if (M_Percent < 90)
        {
            M_Percent += Time.deltaTime * 100;
                    
        }

        if (Application.loadedLevel == 2)
        {
            M_Percent = 100;
        }
        
        if (M_Percent >= 100)
        {

            M_Percent = 100;            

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
