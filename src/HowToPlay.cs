/*
 * Runs a timed tutorial. One second after Start it shows the shoot hint and its text, five seconds
 * later the zoom hint, and five seconds after that the look hint. Enable keeps just one of the
 * three hint objects active at each step. ExitHowToPlay loads scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HowToPlay : MonoBehaviour {

    [SerializeField]
    private GameObject shoot;
    [SerializeField]
    private GameObject zoom;
    [SerializeField]
    private GameObject look;
    [SerializeField]
    private Text instruction;
    private string[] instructions;
    
// Use this for initialization
	void Start () {

        instructions = new string[3];
	    instructions[0] = "FOLLOW BELOW INSTRUCTION TO SHOOT";
        instructions[1] = "FOLLOW BELOW INSTRUCTION TO ZOOM";
        instructions[2] = "FOLLOW BELOW INSTRUCTION TO ADJUST";

        StartCoroutine(Instruction());
	}
    /// <summary>
    /// Each step calls Enable only when its own hint is inactive. If that hint is already active,
    /// the other two keep their current state.
    /// </summary>
    IEnumerator Instruction()
    {
        yield return new WaitForSeconds(1f);
        if (!shoot.activeSelf)
        {
            Enable(true, false, false);
           
        }
        instruction.text = instructions[0];

        yield return new WaitForSeconds(5f);

        if (!zoom.activeSelf)
        {
            Enable(false, true, false);

        }

        instruction.text = instructions[1];
        
        yield return new WaitForSeconds(5f);
        if (!look.activeSelf)
        {
            Enable(false, false, true);

        }

        instruction.text = instructions[2];
    }

    void Enable(bool _shoot, bool _zoom, bool _look)
    {
        shoot.SetActive(_shoot);
        zoom.SetActive(_zoom);
        look.SetActive(_look);
    }
    
    public void ExitHowToPlay()
    {
        Application.LoadLevel(0);
    }

}
