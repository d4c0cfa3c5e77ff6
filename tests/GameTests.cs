/*
 * Drives the program with typed commands as a player would, then checks the current scene, printed
 * lines, HUD text, saved preferences and object state. Each test begins with Play, which deletes
 * the preferences file, captures console output and starts a new run, then feeds commands. Type
 * adds commands to the same run and returns everything printed since the writer was made. Engine
 * state is shared globally, so tests run one at a time and the helpers find objects by name or tag
 * in whatever scene is current. Waits become 60 Hz frames, so timings land on frame steps.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own writer. Output builds up
    /// across Play, Type and restarts within a single test.
    /// </summary>
    private StringWriter m_Output = new StringWriter();

    // A first run on a new device, with the commands typed.
    private string Play(params string[] commands)
    {
        // Deleting the saved preferences makes every run a first run on a new device.
        File.Delete("PlayerPrefs.txt");
        // Redirecting before Start means the first scene's header line is captured too.
        Console.SetOut(m_Output);
        Program.Start();
        return Type(commands);
    }

    // Types more commands; gives all that the run printed so far.
    private string Type(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
        return m_Output.ToString();
    }

    private static int Count(string output, string line)
    {
        // Counts occurrences by splitting on the whole text. For example, "a X b X" splits on "X"
        // into three pieces, which gives 2.
        return output.Split(line).Length - 1;
    }

    private static string Words(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static GameController Game()
    {
        return GameObject.Find("GameController").GetComponent<GameController>();
    }

    [Fact]
    public void PlayGoesThroughLoadingToTheGame()
    {
        // The 0.1 s wait lets the scene change take effect. The loading object is still present
        // just after scene 2 begins and is gone 0.2 s later.
        Play("click play", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Type("wait 1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(GameObject.FindGameObjectWithTag("loading"));
        Type("wait 0.2");
        Assert.False(GameObject.FindGameObjectWithTag("loading"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // Website is clicked in both the menu and loading scenes, so its address prints twice.
        // Rate only exists in the menu, so clicking it in the loading scene is reported as
        // unknown.
        string output = Play("click more", "click rate", "click website", "click play", "wait 0.1", "click website", "click rate");
        Assert.Contains("open market://search?q=pub:valvoBex", output);
        Assert.Contains("open market://details?id=com.alrenor.zombiebarrettshooting", output);
        Assert.Equal(2, Count(output, "open http://valvobex.com"));
        Assert.Contains("unknown button: rate", output);
        // Four malformed commands: click with no name, wait with no number, wait with a
        // non-number, and drag with one coordinate. Each prints the help line, so the count is 4.
        output = Type("click", "wait", "wait x", "drag 400");
        Assert.Equal(4, Count(output, "commands: wait S, click NAME, drag X Y, release, show, quit"));
    }

    [Fact]
    public void GoStartsTheGameAndHowToPlayOpensTheTutorial()
    {
        Play("click go", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        // A second Play starts again from the menu scene, so both menu buttons can be checked in
        // one test.
        Play("click howto", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void HowToPlayShowsEachInstructionInTurn()
    {
        // After 1.1 s the first step shows. Each later instruction is checked after 5 more
        // seconds, with only its own panel active.
        Play("click howto", "wait 1.1");
        Assert.Equal("FOLLOW BELOW INSTRUCTION TO SHOOT", Words("instruction"));
        Assert.True(GameObject.Find("shoot panel") && !GameObject.Find("zoom panel") && !GameObject.Find("look panel"));
        Type("wait 5");
        Assert.Equal("FOLLOW BELOW INSTRUCTION TO ZOOM", Words("instruction"));
        Assert.True(!GameObject.Find("shoot panel") && GameObject.Find("zoom panel") && !GameObject.Find("look panel"));
        Type("wait 5");
        Assert.Equal("FOLLOW BELOW INSTRUCTION TO ADJUST", Words("instruction"));
        Assert.True(!GameObject.Find("shoot panel") && !GameObject.Find("zoom panel") && GameObject.Find("look panel"));
        Type("click back", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void SoundButtonMutesAndIsRememberedAcrossRuns()
    {
        // The first click mutes and the second unmutes. The third mutes again and quit saves it,
        // so a new Start that keeps the file comes back muted.
        Play("wait 0.1", "click volume");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("volume off", GameObject.Find("volume").GetComponent<Image>().sprite.name);
        Type("click volume");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("volume on", GameObject.Find("volume").GetComponent<Image>().sprite.name);
        Type("click volume", "quit");
        Program.Start();
        Type("wait 0.1");
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void FirstStartCreatesSaveDataAndLaterStartsLoadIt()
    {
        // Starting with no commands writes the default preferences, each as name, type and value
        // separated by tabs. A later Start keeps the saved money of 5 rather than resetting it.
        Play();
        string saved = File.ReadAllText("PlayerPrefs.txt");
        Assert.Contains("money\tSingle\t0", saved);
        Assert.Contains("maxlevel\tInt32\t1", saved);
        Assert.Contains("currentlevel\tInt32\t1", saved);
        Assert.Contains("unlockedcar\tString\t1", saved);
        PlayerPrefs.SetFloat("money", 5f);
        PlayerPrefs.Save();
        Program.Start();
        Assert.Equal(5f, PlayerPrefs.GetFloat("money"));
    }

    [Fact]
    public void MenuMusicStartsOnceAndStopsInTheGame()
    {
        // The menu is visited twice through howto and back, yet the music starts once. The bgSound
        // object outlasts the move to scene 2 and is gone within a further second.
        string output = Play("click howto", "wait 0.1", "click back", "wait 0.1", "click play", "wait 0.1");
        Assert.Equal(1, Count(output, "sound menu music"));
        Assert.True(GameObject.Find("bgSound"));
        Type("wait 1.5");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(GameObject.Find("bgSound"));
        Type("wait 1");
        Assert.False(GameObject.Find("bgSound"));
    }

    [Fact]
    public void WavesRunOutOneAfterAnotherUntilTheGameIsCompleted()
    {
        // At 89.1 s the second wave has begun: the notice reads "WAVE 2" and the clock reads 120.
        // With only front and back spawners active, zombies appear at z of 10 and -10 with x of 0.
        // The long wait then finishes wave 10, which shows the completed dialog and the ad and
        // stops time.
        Play("click go", "wait 89.1");
        Assert.Equal("WAVE 2", Words("wave notice"));
        Assert.Equal("2/10", Words("wave"));
        Assert.Equal("120", Words("time"));
        Type("wait 3.4");
        Assert.False(GameObject.Find("wave notice"));
        Type("wait 5");
        Assert.Single(Engine.objects, go => go.tag == "zombie" && go.transform.position.z == 10f);
        Assert.Single(Engine.objects, go => go.tag == "zombie" && go.transform.position.z == -10f);
        Assert.DoesNotContain(Engine.objects, go => go.tag == "zombie" && go.transform.position.x != 0f);
        string output = Type("wait 1960");
        Assert.Equal("10/10", Words("wave"));
        Assert.True(GameObject.Find("completed dialog"));
        Assert.Contains("ad: an interstitial ad would show", output);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void HudShowsTheGameAndCountsTheScoreUp()
    {
        // Checks the HUD's starting values. After the saved score is set to 10, the label reads 6
        // three frames later and 10 a second after that, so it climbs toward the saved score
        // rather than jumping to it; the kill count shows at once.
        Play("click go", "wait 0.1");
        Assert.Equal("90", Words("time"));
        Assert.Equal("1/10", Words("wave"));
        Assert.Equal("X5", Words("hearts"));
        Assert.Equal("10/10", Words("bullets"));
        Assert.Equal(1f, GameObject.Find("bullet bar").GetComponent<Image>().fillAmount);
        Assert.Equal("0", Words("killed"));
        PlayerPrefs.SetInt("score", 10);
        PlayerPrefs.SetInt("numberKilled", 1);
        Type("wait 0.05");
        Assert.Equal("6", Words("score"));
        Assert.Equal("1", Words("killed"));
        Type("wait 1");
        Assert.Equal("10", Words("score"));
    }

    [Fact]
    public void ButtonsDriveTheGameStatus()
    {
        // Restart removes the old GameController, hides the banner, and leaves a new controller in
        // Ready with time running. Over shows the failed dialog and the ad and freezes time, and
        // Exit returns to the menu.
        Play("click go", "wait 0.1", "click start");
        Assert.Equal(GameController.GameStatus.Start, Game().GetGameStatus());
        Type("click ready");
        Assert.Equal(GameController.GameStatus.Ready, Game().GetGameStatus());
        Type("click pause", "wait 0.1");
        Assert.True(GameObject.Find("pause dialog"));
        Assert.Equal(0f, Time.timeScale);
        Type("click resume", "wait 0.1");
        Assert.False(GameObject.Find("pause dialog"));
        Assert.Equal(1f, Time.timeScale);
        GameObject before = GameObject.Find("GameController");
        string output = Type("click pause", "wait 0.1", "click restart", "wait 0.1");
        Assert.Contains("ad: the banner is gone", output);
        Assert.False(before);
        Assert.Equal(GameController.GameStatus.Ready, Game().GetGameStatus());
        Assert.Equal(1f, Time.timeScale);
        output = Type("click over", "wait 0.1");
        Assert.True(GameObject.Find("failed dialog"));
        Assert.Contains("ad: an interstitial ad would show", output);
        Assert.Equal(0f, Time.timeScale);
        Type("click exit", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ShotKillsTheZombieAndReloads()
    {
        // Five seconds lets a zombie spawn. The printed lines must come in order: animation first,
        // then sound.
        Play("click go", "wait 5");
        GameObject zombie = GameObject.FindGameObjectWithTag("zombie");
        string output = Type("click shoot", "wait 0.5", "click shoot");
        Assert.Contains("animation shoot\nsound shot", output);
        Assert.Contains("sound zombie hit", output);
        Assert.False(zombie);
        Assert.Equal("1", Words("killed"));
        Assert.Equal(10, PlayerPrefs.GetInt("score"));
        output = Type("wait 0.6", "click shoot", "wait 0.8");
        Assert.Contains("animation reload\nsound reload", output);
        // Type returns the whole run's output, so these are totals since Play. Only one shot has
        // sounded after the third click, and the fourth click raises the total to two.
        Assert.Equal(1, Count(output, "sound shot"));
        output = Type("wait 0.2", "click shoot", "wait 0.1");
        Assert.Equal(2, Count(output, "sound shot"));
    }

    [Fact]
    public void JoystickTurnsTheCameraWithinHalfThePad()
    {
        // The drag is 250 to the right of the pad's centre at (150, 150), so the knob stops at 100
        // and one second turns the camera between 95 and 100 degrees. After release the knob
        // recentres and the yaw holds to three decimal places.
        Play("click go", "wait 0.1", "drag 400 150", "wait 1");
        RectTransform knob = (RectTransform)GameObject.Find("joystick knob").transform;
        Assert.Equal(new Vector2(100f, 0f), knob.anchoredPosition);
        float yaw = Camera.main.transform.eulerAngles.y;
        Assert.InRange(yaw, 95f, 100f);
        Type("release", "wait 1");
        Assert.Equal(new Vector2(0f, 0f), knob.anchoredPosition);
        Assert.Equal(yaw, Camera.main.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ZombieWakesAnimatedAndItsHitSoundGoesAfterASecond()
    {
        Play("click go", "wait 5");
        GameObject zombie = GameObject.FindGameObjectWithTag("zombie");
        Animator animator = zombie.GetComponent<Animator>();
        Assert.Equal(1f, animator.GetLayerWeight(1));
        Assert.Equal(3f, animator.GetFloat(Animator.StringToHash("direction")));
        // A plain collider placed on the zombie produces one hit sound. The object carrying that
        // sound sits at the camera and is gone one second later.
        new GameObject("rock").AddComponent<Collider>().transform.position = zombie.transform.position;
        string output = Type("wait 0.1");
        Assert.Equal(1, Count(output, "sound zombie hit"));
        Assert.Equal(Camera.main.transform.position, GameObject.Find("New Game Object").transform.position);
        Type("wait 1");
        Assert.False(GameObject.Find("New Game Object"));
    }

    [Fact]
    public void EachWaveTurnsOnItsSpawners()
    {
        // The expected spawners, each as its side tag plus its MaxObject, for wave indexes 0 to 9.
        // Each string follows the order of Engine.objects, and the expected strings assume that
        // order is front, back, left, right.
        string[] expected = { "front1", "front1 back1", "front1 left1", "front1 left1 right1", "front1 back1 left1 right1",
            "front2 back2", "front2 right2", "front2 back2 right2", "front2 back2 left2 right2", "front3 back3 left3 right3" };
        Play("click go", "wait 0.1");
        for (int wave = 0; wave < expected.Length; wave++)
        {
            PlayerPrefs.SetInt("wave", wave);
            // EnableSpawner is called directly after the wave preference is set, with no frames
            // run in between.
            Game().EnableSpawner();
            string on = string.Join(" ", Engine.objects.FindAll(go => go.GetComponent<EnemySpawner>() != null && go.GetComponent<EnemySpawner>().enabled)
                .ConvertAll(go => go.tag + go.GetComponent<EnemySpawner>().MaxObject));
            Assert.Equal(expected[wave], on);
        }
    }

    [Fact]
    public void NoShotWhileNoBulletIsReady()
    {
        Play("click go", "wait 0.1");
        // Making all three bullets fly leaves none ready, so the shoot click prints no shot sound.
        Engine.objects.FindAll(go => go.GetComponent<Bullet>() != null).ForEach(go => go.GetComponent<Bullet>().Fly());
        string output = Type("click shoot", "wait 0.1");
        Assert.DoesNotContain("sound shot", output);
    }
}
