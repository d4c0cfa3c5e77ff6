/*
 * Drives the in-game HUD and scene flow. Awake sets up background music, removes the loading
 * object, starts the countdown for the stored wave and has GameController configure the spawners.
 * Each frame, Update runs Manager, which reacts to the polled GameController status by showing
 * dialogs, freezing time or loading scenes. It then refreshes the HUD text, steps the wave timer
 * and updates the on-screen joystick. When the timer runs out, the stored wave advances, the timer
 * restarts and the spawners are reconfigured, until wave index 9 ends in Success. While dragging,
 * the joystick's clamped offset goes to FPSController.Aim.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIManager : MonoBehaviour {

    private GameObject g_LoadingPage;

    [SerializeField]
    private GameObject g_Control;

    [SerializeField]
    private GameObject g_CompletedDialog;

    [SerializeField]
    private GameObject g_FailedDialog;

    [SerializeField]
    private GameObject g_PauseDialog;

    [SerializeField]
    private Text tex_Score;

    [SerializeField]
    private Text tex_Reload;

    [SerializeField]
    private Text tex_Killed;

    [SerializeField]
    private Text tex_Wave;

    [SerializeField]
    private Text tex_Heart;

    [SerializeField]
    private Text tex_Time;

    [SerializeField]
    private Text tex_wave_notice;

    [SerializeField]
    private GameController sys_GameController;

    [SerializeField]
    private AudioClip bgSound;

    /// <summary>
    /// Source of the per-wave countdown lengths.
    /// </summary>
    private Mission m_Mission;

    /// <summary>
    /// Seconds left in the current wave. UpdateTime counts it down and reloads it from Mission on
    /// each wave change.
    /// </summary>
    private float m_TimeCount;

    public FPSController m_FPSController;
    public Image imgBullet;

    public Admob admob;

    [SerializeField]
    private RectTransform m_rtfJoystickBackground;

    [SerializeField]
    private RectTransform m_rtfJoystickButton;

    /// <summary>
    /// Button size while the pointer is held down; UpdateJoyStick eases it back to the default
    /// after release.
    /// </summary>
    [SerializeField]
    private Vector2 m_v2JoystickButtonSizeOnDrag
        = new Vector2(150, 150);

    /// <summary>
    /// Captured in Awake from the button's size as set in the editor.
    /// </summary>
    private Vector2 m_v2JoystickButtonSizeDefault;

    [SerializeField]
    private bool m_bDragging;

    /// <summary>
    /// Half the background's width, the furthest the button may move from centre on each axis. For
    /// example, a 300-wide background allows ±150.
    /// </summary>
    private float m_fDragMaximum;

    // Use this for initialization
    void Awake()
    {
        //Mission
        m_Mission = new Mission();
        
        // Asks the engine to render at 60 frames per second.
        Application.targetFrameRate = 60;

        if (Application.loadedLevel == 2)
            PlayerPrefs.SetInt("currentLevel", -1);


        // In scene 2 the persistent music object is destroyed after one second. Any other scene
        // creates it only if it is absent, named bgSound and kept across loads, so returning to a
        // menu does not start a second copy.
        if (Application.loadedLevel == 2)
        {
            if (GameObject.Find("bgSound"))
            {
                Destroy(GameObject.Find("bgSound"), 1f);
            }
        }
        else
        {
            if (!GameObject.Find("bgSound"))
            {
                if (bgSound)
                {
                    GameObject go = new GameObject("bgSound");
                    DontDestroyOnLoad(go);
                    go.transform.position = Camera.main.transform.position;
                    go.AddComponent<AudioSource>().clip = bgSound;
                    go.GetComponent<AudioSource>().Play();
                    go.GetComponent<AudioSource>().loop = true;
                }
            }
        }
        // Removes the object tagged loading that survived from the loading scene, after a 0.2
        // second delay.
        if (GameObject.FindGameObjectWithTag("loading"))
        {
            GameObject go = GameObject.FindGameObjectWithTag("loading");
            Destroy(go, 0.2f);
        }

        // The stored wave indexes Mission.times, so it must be 0 to 9 here.
        m_TimeCount = m_Mission.times[PlayerPrefs.GetInt("wave")] ;
            if (sys_GameController)
            {
                sys_GameController.EnableSpawner();
            }

        m_bDragging = false; // Reset Dragging
        // Filled in joystick button's initial size
        m_v2JoystickButtonSizeDefault = m_rtfJoystickButton.sizeDelta;
        // Filled in the maximum of drag distance
        m_fDragMaximum = m_rtfJoystickBackground.sizeDelta.x / 2f;

    }

    // Update is called once per frame
    void Update()
    {

        // Manager runs first, so a status set by UpdateTime in one frame is acted on at the start
        // of the next frame.
        Manager();
        UpdateGameInfo();
        UpdateTime();
        UpdateJoyStick();

    }

    void UpdateTime()
    {

        // Time.deltaTime is scaled, so the countdown stands still while timeScale is 0 during a
        // pause, a failure or after Success.
        m_TimeCount -= Time.deltaTime;

        // A remaining time between 0.5 and 1 jumps to 0. The wave then ends on a frame where the
        // f0-rounded display would still show 1; for example, 0.8 becomes 0 this frame instead of
        // about 0.8 seconds later.
        if (m_TimeCount > 0.5f && m_TimeCount < 1f)
            m_TimeCount = 0.0f;


        // Example: with stored wave 3, the notice reads WAVE 5, wave 4 is stored, and the timer
        // restarts from times[4] = 250.
        if (m_TimeCount <= 0f)
        {
            int wave = PlayerPrefs.GetInt("wave");

            if (wave < 9)
            {
                tex_wave_notice.text = "WAVE " + (wave + 2);
                tex_wave_notice.gameObject.SetActive(true);
                PlayerPrefs.SetInt("wave", wave + 1);
            }

            // At wave index 9 nothing is advanced. Status becomes Success and time freezes, and
            // the reset below reads times[9] again.
            if (wave == 9)
            {
                if (sys_GameController)
                {
                    sys_GameController.SetStatus(GameController.GameStatus.Success);
                    Time.timeScale = 0;
                }

            }
            else
            {
                // Over is immediately replaced by Start, so Manager only sees Start on the next
                // frame. It hides the pause dialog and sets timeScale back to 1.
                if (sys_GameController)
                {
                    sys_GameController.SetStatus(GameController.GameStatus.Over);
                    sys_GameController.SetStatus(GameController.GameStatus.Start);
                }

            }
            // Reads the stored wave again, which has already advanced, and reconfigures the
            // spawners for it through EnableSpawner.
            m_TimeCount = m_Mission.times[PlayerPrefs.GetInt("wave")];
            if (sys_GameController)
            {
                sys_GameController.EnableSpawner();
            }

        }

        if (tex_Time)
        {
            tex_Time.text = m_TimeCount.ToString("f0");
        }

    }

    /// <summary>
    /// Requires sys_GameController and imgBullet to be assigned, since these are dereferenced
    /// without a check.
    /// </summary>
    void UpdateGameInfo()
    {
        if (tex_Heart)
        {
            tex_Heart.text = "X" + sys_GameController.GetHeart().ToString();
        }

        if (tex_Wave)
        {
            tex_Wave.text = sys_GameController.GetWave().ToString() + "/10";
        }

        // The shown score climbs by 2 per frame toward the real score instead of jumping; for
        // example, shown 10 and score 16 display 12, 14 and 16 on three frames. tex_Score.text
        // must hold an integer, or int.Parse throws.
        if (tex_Score)
        {
            int s = sys_GameController.GetScore();
            int t = int.Parse(tex_Score.text);

            if (t < s)
            {
                t += 2;
                tex_Score.text =  string.Empty + t;

            }

        }

        // The bar is full at ten bullets; for example, 7 bullets give a fill of 0.7.
        imgBullet.fillAmount = sys_GameController.GetBullet() / 10f;
        
        if (tex_Reload)
        {

         
            int b = sys_GameController.GetBullet();
   
            tex_Reload.text = b.ToString() + "/10";

            if ((b / 10f) != imgBullet.fillAmount)
            {

                imgBullet.fillAmount = b / 10f;
            }
        }

        if (tex_Killed)
        {
            tex_Killed.text = sys_GameController.GetZombieKilled().ToString();
        }



    }

    /// <summary>
    /// Runs every frame, so the branch for the current status repeats until the status changes. The
    /// Show and Hide helpers check activeSelf, so repeated calls leave objects as they are.
    /// </summary>
    void Manager()
    {
        if (sys_GameController)
        {
            switch (sys_GameController.GetGameStatus())
            {
                case GameController.GameStatus.Ready:
                    break;
                case GameController.GameStatus.Start:
                    HidePauseDialog();
                    break;
                case GameController.GameStatus.Restart:
                    // The banner is destroyed before the scene reloads; GameController.Restart has
                    // already set timeScale back to 1.
                    admob.DestroyBannerAds();
                    Application.LoadLevel(Application.loadedLevel);
                    break;
                case GameController.GameStatus.Pause:
                    ShowPauseDialog();
                    // Time freezes after the dialog is shown. HidePauseDialog restores it when the
                    // status moves to Start or Resume.
                    if (Time.timeScale == 1)
                    {
                        Time.timeScale = 0;
                    }
                    break;
                case GameController.GameStatus.Resume:
                    HidePauseDialog();
                    break;
                case GameController.GameStatus.Over:
                    admob.ShowInterstitialAd();
                    ShowFailedDialog();
                    if (Time.timeScale == 1)
                    {
                        Time.timeScale = 0;
                    }
                        break;
                case GameController.GameStatus.Exit:
                    admob.DestroyBannerAds();
                    Application.LoadLevel(0);
                    break;
                // timeScale is not touched here, because UpdateTime froze it when it set Success.
                case GameController.GameStatus.Success:
                    admob.ShowInterstitialAd();
                    ShowCompletedDialog();

                    break;


            }

        }

    }

    void ShowControl()
    {

        if (!g_Control.activeSelf)
        {
            g_Control.SetActive(true);
        }

    }

    void HideControl()
    {
        if (g_Control.activeSelf)
        {
            g_Control.SetActive(false);
        }
    }

    void ShowPauseDialog()
    {

        if (!g_PauseDialog.activeSelf)
        {
            g_PauseDialog.SetActive(true);

        }
    }

    /// <summary>
    /// Also unfreezes time, which is how both Start and Resume let play continue.
    /// </summary>
    void HidePauseDialog()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        if (g_PauseDialog.activeSelf)
        {
            g_PauseDialog.SetActive(false);
        }

    }

    void ShowCompletedDialog()
    {
        if (!g_CompletedDialog.activeSelf)// if the message dialog is not shown
        {
            g_CompletedDialog.SetActive(true);
        }

    }

    void HideCompletedDialog()
    {
        if (g_CompletedDialog.activeSelf)//if hte message dialog is shown
        {
            g_CompletedDialog.SetActive(false);
        }
    }

    void ShowFailedDialog()
    {
        if (!g_FailedDialog.activeSelf)// if the message dialog is not shown
        {
            g_FailedDialog.SetActive(true);
        }

    }

    void HideFailedDialog()
    {
        if (g_FailedDialog.activeSelf)//if hte message dialog is shown
        {
            g_FailedDialog.SetActive(false);
        }
    }

    public void GO()

    {
        Application.LoadLevel(2);
    }

    public void HowToPlay()
    {
        Application.LoadLevel(3);
    }

    public void GameStart()
    {
        sys_GameController.StartGame();
    }

    void GameOver()
    {

    }

    public void GamePause()
    {
        sys_GameController.Pause();
    }

    public void GameRestart()
    {
        sys_GameController.Restart();
    }

    /// <summary>
    /// Begins a drag: enlarges the button and lets UpdateJoyStick follow the pointer.
    /// </summary>
    public void Joystick_OnPointerDown(BaseEventData pBaseEventData)
    {
        m_bDragging = true;
        m_rtfJoystickButton.sizeDelta
            = m_v2JoystickButtonSizeOnDrag;
    }

    /// <summary>
    /// Centres the button again and passes a zero offset to Aim.
    /// </summary>
    public void Joystick_OnPointerUp(BaseEventData pBaseEventData)
    {
        m_bDragging = false;

        // reset
        m_rtfJoystickButton.anchoredPosition = Vector3.zero;
        m_FPSController.Aim(Vector3.zero);
    }

    void UpdateJoyStick()
    {
        if (m_bDragging)
        {
            // trace the joystick button
            m_rtfJoystickButton.position = Input.mousePosition;

            // for anchoredPosition
            Vector2 v2NewAnchoredPosition
                = m_rtfJoystickButton.anchoredPosition;

            // Each axis is clamped separately to ±m_fDragMaximum, so the reachable area is a
            // square. For example, with a maximum of 150, a drag to (200, -40) becomes (150, -40).
            Vector2 v2AnchoredPosition = v2NewAnchoredPosition;
            // limit x move
            if (v2AnchoredPosition.x > m_fDragMaximum)
            {
                v2AnchoredPosition.x = m_fDragMaximum;
            }
            else if (v2AnchoredPosition.x < -m_fDragMaximum)
            {
                v2AnchoredPosition.x = -m_fDragMaximum;
            }

            // limit y move
            if (v2AnchoredPosition.y > m_fDragMaximum)
            {
                v2AnchoredPosition.y = m_fDragMaximum;
            }
            else if (v2AnchoredPosition.y < -m_fDragMaximum)
            {
                v2AnchoredPosition.y = -m_fDragMaximum;
            }

            // Writes the position back only when clamping changed it, leaving the mouse-set
            // position otherwise.
            if (v2AnchoredPosition != v2NewAnchoredPosition)
            {
                m_rtfJoystickButton.anchoredPosition
                    = v2AnchoredPosition;
            }
            
            // Aim receives the clamped offset in anchored units on every dragging frame, even if
            // the pointer has not moved.
            m_FPSController.Aim(v2AnchoredPosition);
        }
        else
        {
            Vector2 v2JoystickButtonSizeDelta
                = m_rtfJoystickButton.sizeDelta;

            // Eases each axis 2 units per frame toward the default and snaps once within 2. For
            // example, from 150 to a default of 100 takes 24 steps down to 102 and a snap, 25
            // frames in all.
            if (v2JoystickButtonSizeDelta != m_v2JoystickButtonSizeDefault)
            {
                float fStep = 2.0f;

                if (v2JoystickButtonSizeDelta.x
                    > m_v2JoystickButtonSizeDefault.x + fStep)
                {
                    v2JoystickButtonSizeDelta.x -= fStep;
                }
                else if (v2JoystickButtonSizeDelta.x
                    < m_v2JoystickButtonSizeDefault.x - fStep)
                {
                    v2JoystickButtonSizeDelta.x += fStep;
                }
                else
                {
                    v2JoystickButtonSizeDelta.x = m_v2JoystickButtonSizeDefault.x;
                }

                if (v2JoystickButtonSizeDelta.y
                    > m_v2JoystickButtonSizeDefault.y + fStep)
                {
                    v2JoystickButtonSizeDelta.y -= fStep;
                }
                else if (v2JoystickButtonSizeDelta.y
                    < m_v2JoystickButtonSizeDefault.y - fStep)
                {
                    v2JoystickButtonSizeDelta.y += fStep;
                }
                else
                {
                    v2JoystickButtonSizeDelta.y = m_v2JoystickButtonSizeDefault.y;
                }

                m_rtfJoystickButton.sizeDelta
                    = v2JoystickButtonSizeDelta;
            }
        }
    }
}
