/*
 * Fades the attached Text in and then out each time its GameObject is activated, then deactivates
 * the object. Alpha rises by 0.8 per second until it reaches 1, then falls at the same rate.
 * upTextNotice records that the fade-out has begun, so it is not reversed. From alpha 0, the full
 * cycle takes about 2.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveNotice : MonoBehaviour {
    private bool upTextNotice;

	// Update is called once per frame
	void Update () {

        if (gameObject.activeSelf)
        {
            if (gameObject.GetComponent<Text>().color.a < 1 && !upTextNotice)
            {
                gameObject.GetComponent<Text>().color += new Color(0, 0, 0, 0.8f) * Time.deltaTime;
            }
            else
            {
                upTextNotice = true;
                gameObject.GetComponent<Text>().color -= new Color(0, 0, 0, 0.8f) * Time.deltaTime;
                if (gameObject.GetComponent<Text>().color.a <= 0)
                {
                    gameObject.SetActive(false);
                    // Cleared so that the next activation by UIManager fades in again.
                    upTextNotice = false;
                }

            }
        }

        
	}
}
