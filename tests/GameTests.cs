using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played through the console start's scenes and commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. InstructionStatus
    /// 1 keeps the instruction panel out of levels, which would otherwise set timeScale to 0, as
    /// the instruction tests show. timeScale is reset because it is static and a test can end with
    /// it at 0.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("InstructionStatus", 1);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Every test that uses this begins with 0.1 s of game time already run after Host.Start.
    /// </summary>
    static void Start(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Host.Start(platform);
        Host.Do("wait 0.1");
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    /// <summary>
    /// Level buttons are named by their number. A level above UnlockedLevels + 1 does not load, so
    /// tests for higher levels raise UnlockedLevels first. The 1 s wait is enough for the loading
    /// screen to be replaced by the level.
    /// </summary>
    static void PlayLevel(int level, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Start(platform);
        Do("click PlayButton", "click " + level, "wait 1");
    }

    /// <summary>
    /// Falls back to tags because some objects are known only by tag. For example, the car is named
    /// Car0N(Clone) but is found as "Player".
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);

    /// <summary>
    /// Reads activeSelf of the child at that index, so an inactive parent does not change the
    /// result.
    /// </summary>
    static bool Active(string parent, int child) => Find(parent).transform.GetChild(child).gameObject.activeSelf;

    /// <summary>
    /// What the game printed while the action ran.
    /// </summary>
    static string Output(Action action)
    {
        // The finally block puts the real writer back even when the action throws, so later tests
        // still print to the console.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void MusicButtonFlipsTheMuteAndWakesMuted()
    {
        Start();
        Do("click MusicButton");
        // Muting means volume 0 and MusicStatus 1.
        Assert.Equal((0f, 1), (AudioListener.volume, PlayerPrefs.GetInt("MusicStatus")));
        // The second start reads MusicStatus 1 from the prefs kept from the first start, so the
        // game wakes muted.
        Start();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("musicoff", Find("MusicButton").GetComponent<UIButton>().hoverSprite);
        Do("click MusicButton");
        Assert.Equal((1f, 0, "musicon"), (AudioListener.volume, PlayerPrefs.GetInt("MusicStatus"), Find("MusicButton").GetComponent<UISprite>().spriteName));
    }

    [Fact]
    public void PlayOpensLevelSelectionInPlaceOfTheMenus()
    {
        Start();
        // The quit dialog is opened from its prefab, to check that Play removes it along with the
        // main menu.
        Do("open Menu/QuitMenu", "click PlayButton");
        Assert.Null(Find("MainMenu"));
        Assert.Null(Find("QuitMenu"));
        Assert.NotNull(Find("LevelSelection"));
    }

    [Fact]
    public void RateUsAndMoreAppsOpenTheStore()
    {
        Start();
        string output = Output(() => Do("click RateUsButton", "click MoreAppsButton"));
        Assert.Contains("Open URL: market://details?id=com.example.traffic.carracing", output);
        Assert.Contains("Open URL: market://search?q=pub:Example+Studio", output);
    }

    [Fact]
    public void LevelSelectionHighlightsAndCentresTheSavedLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", 5);
        Start();
        Do("click PlayButton", "wait 2");
        Assert.Equal(Find("5").transform.position, Find("selectedlevel").transform.position);
        // After 2 s the saved level's button has scrolled to x ≈ 0 (to 2 decimal places).
        Assert.Equal(0f, Find("5").transform.position.x, 2);
    }

    [Fact]
    public void LevelSelectionDefaultsToLevelOne()
    {
        Start();
        Do("click PlayButton");
        // With no saved level, both the pref and Constants.selectedLevel become 1.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("CurrentLevel"), Constants.selectedLevel));
        Assert.Equal(Find("1").transform.position, Find("selectedlevel").transform.position);
    }

    [Fact]
    public void ChoosingALevelFollowsTheUnlockRule()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 1);
        Start();
        // With UnlockedLevels 1, level 3 (above 1 + 1) is ignored and selection stays open. Level
        // 2 loads, sets both values to 2 and brings up the loading screen.
        Do("click PlayButton", "click 3");
        Assert.NotNull(Find("LevelSelection"));
        Do("click 2");
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("CurrentLevel"), Constants.selectedLevel));
        Assert.Null(Find("LevelSelection"));
        Assert.NotNull(Find("Loading(Clone)"));
    }

    [Fact]
    public void BackReturnsToTheMenuAndNextLoadsTheSavedLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", 7);
        Start();
        Do("click PlayButton", "click BackButton");
        Assert.Null(Find("LevelSelection"));
        // NextButton skips choosing and loads the saved level 7, whose prefab is zero-padded as
        // Level07.
        Do("click PlayButton", "click NextButton", "wait 1");
        Assert.NotNull(Find("Level07(Clone)"));
    }

    [Fact]
    public void LockDisplayUnlocksUpToOneAboveTheProgress()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Start();
        Do("click PlayButton");
        // Child 0 is the lock. With UnlockedLevels 2, levels 1 to 3 are open and 4 is locked.
        Assert.Equal((false, false, false, true), (Active("3", 0), Active("2", 0), Active("1", 0), Active("4", 0)));
        // Child 7 shows only on the button of CurrentLevel (2), not on level 1.
        Assert.Equal((true, false), (Active("2", 7), Active("1", 7)));
    }

    [Fact]
    public void LockDisplayCapsTheProgressAtNineteen()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 20);
        Start();
        Do("click PlayButton");
        // A stored 20 is lowered to 19, and level 20 is still unlocked because it is 19 + 1.
        Assert.Equal(19, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.False(Active("20", 0));
    }

    [Fact]
    public void LoadingScreenFollowsTheLoadThenTheLevelReplacesIt()
    {
        Start();
        Do("click PlayButton", "click 1", "wait 0.1");
        float progress = Find("Bar").GetComponent<UISprite>().fillAmount;
        Assert.InRange(progress, 0.1f, 0.9f);
        // The label is the bar's fill as a rounded percentage. For example, a fill of 0.42 shows
        // "42%".
        Assert.Equal(Math.Round(progress * 100) + "%", Find("Progress").GetComponent<UILabel>().text);
        // A non-zero z angle shows the loading icon has turned.
        Assert.NotEqual(0f, Find("Icon").transform.eulerAngles.z);
        // After 1.1 s in all, the loading screen and menu are gone and the level's GameManager
        // exists.
        Do("wait 1");
        Assert.Null(Find("Loading(Clone)"));
        Assert.Null(Find("MainMenu"));
        Assert.NotNull(Find("GameManager"));
    }

    [Fact]
    public void LevelStartSpawnsCarAndLevelAndShowsTheInstructionsMuted()
    {
        PlayerPrefs.SetInt("MusicStatus", 1);
        PlayerPrefs.SetInt("InstructionStatus", 0);
        PlayLevel(1);
        Assert.Matches(@"^Car0[1-4]\(Clone\)$", Find("Player").name);
        Assert.NotNull(Find("Level01(Clone)"));
        Assert.Equal(new Vector3(38f, 1.3f, 192.87f), Find("Player").transform.position);
        // The checkpoint label starts at the level's total of 2. The gear starts at 1 and the time
        // at 30.
        Assert.Equal(("2", 2, 1, 30), (Find("CheckPointLabel").GetComponent<UILabel>().text, Constants.TotalCheckPoints, Constants.gearInput, Constants.GamePlayTime));
        // MusicStatus 1 mutes the level, and the instruction panel (InstructionStatus 0) pauses
        // time.
        Assert.Equal((0f, 0f), (AudioListener.volume, Time.timeScale));
        Assert.NotNull(Find("Instruction(Clone)"));
    }

    [Fact]
    public void LevelPrefabNameIsUnpaddedAndTheCarStartsOnItsPoint()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 11);
        PlayLevel(12);
        // The prefab name is "Level0" followed by the number, so 7 gives Level07 but 12 gives
        // Level012.
        Assert.NotNull(Find("Level012(Clone)"));
        Assert.Equal(new Vector3(576.5f, 1.3f, -304.5f), Find("Player").transform.position);
        // The car takes the level's start point, including a yaw of 240°.
        Assert.Equal(240f, Find("Player").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void InstructionsCloseOnceAndForAll()
    {
        PlayerPrefs.SetInt("InstructionStatus", 0);
        PlayLevel(1);
        Do("click CloseButton");
        Assert.Equal((1f, 1), (Time.timeScale, PlayerPrefs.GetInt("InstructionStatus")));
        Assert.Null(Find("Instruction(Clone)"));
        // The closed status is saved in prefs, so the same level started again shows no
        // instructions.
        PlayLevel(1);
        Assert.Null(Find("Instruction(Clone)"));
    }

    [Fact]
    public void AccelRampsAndBrakeLightsTheBrakeLights()
    {
        PlayLevel(1);
        Do("press Accel");
        Assert.Equal(1f, Constants.accelInput);
        Do("release Accel", "wait 0.5");
        // After release the input falls rather than dropping. The 0.4 to 0.6 range after half a
        // second allows a fall of about one unit a second.
        Assert.InRange(Constants.accelInput, 0.4f, 0.6f);
        Do("press Brake");
        Light[] lights = Find("Player").GetComponentsInChildren<Light>();
        // The car's first two Light components are the brake lights, and they follow the brake
        // input.
        Assert.Equal((1f, true, true), (Constants.brakeInput, lights[0].enabled, lights[1].enabled));
        Do("release Brake");
        Assert.Equal((0f, false, false), (Constants.brakeInput, lights[0].enabled, lights[1].enabled));
    }

    [Fact]
    public void GearButtonTogglesTheGearAndItsSprites()
    {
        PlayLevel(1);
        Do("click GearButton");
        var button = Find("GearButton").GetComponent<UIImageButton>();
        Assert.Equal((-1, "gearR", "gearR"), (Constants.gearInput, button.hoverSprite, Find("GearButton").GetComponent<UISprite>().spriteName));
        Do("click GearButton");
        // Each click flips the gear between 1 and -1. The forward gear sets all three button
        // sprites back to gearF.
        Assert.Equal((1, "gearF", "gearF", "gearF"), (Constants.gearInput, button.normalSprite, button.hoverSprite, button.pressedSprite));
    }

    [Fact]
    public void KeyboardAxesDriveOnlyOffAndroid()
    {
        // The axes are set before the game starts and are not cleared by the constructor. That is
        // why the test sets them back to 0 at the end.
        Do("axis Vertical 1", "axis Horizontal -1");
        PlayLevel(1);
        // On Android the keyboard axes are ignored. The WindowsPlayer run below reads them
        // directly.
        Assert.Equal((0f, 0f), (Constants.accelInput, Constants.steeringInput));
        PlayLevel(1, RuntimePlatform.WindowsPlayer);
        Assert.Equal((1f, -1f), (Constants.accelInput, Constants.steeringInput));
        Do("axis Vertical 0", "axis Horizontal 0");
    }

    [Fact]
    public void FinishCountsOnceEveryCheckpointIsTaken()
    {
        PlayLevel(1);
        Do("enter Player Finish", "wait 1.1");
        // The finish line does nothing while checkpoints remain, even after 1.1 s.
        Assert.True(Find("HudMenu") != null && Find("LevelClearMenu(Clone)") == null);
        Assert.Contains("Sound played: CheckPointSound", Output(() => Do("enter Player Checkpoint")));
        // Each checkpoint counts the label down, here from 2 to 1, and plays a sound.
        Assert.Equal("1", Find("CheckPointLabel").GetComponent<UILabel>().text);
        Do("enter Player Checkpoint", "enter Player Finish");
        // Once all checkpoints are taken, the finish removes the HUD at once. The clear menu
        // follows 1 s later, and the car is made kinematic.
        Assert.Null(Find("HudMenu"));
        Do("wait 1");
        Assert.NotNull(Find("LevelClearMenu(Clone)"));
        Assert.True(Constants.isParkingComplete && Find("Player").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CrashEndsInTheFailMenuShowingTheAccident()
    {
        PlayLevel(1);
        Assert.Contains("Sound played: CrashSound", Output(() => Do("hit Player Hurdles")));
        // A second hit plays no crash sound.
        Assert.DoesNotContain("CrashSound", Output(() => Do("hit Player Hurdles")));
        Assert.Null(Find("HudMenu"));
        Do("wait 0.6");
        // Game over comes 0.6 s after the crash. The fail menu then appears with the Accident
        // panel, not TimeOut.
        Assert.True(Constants.isGameOver && Find("Player").GetComponent<Rigidbody>().isKinematic);
        Do("wait 2");
        Assert.NotNull(Find("Accident"));
        Assert.Null(Find("TimeOut"));
    }

    [Fact]
    public void WaterSwapsTheWheels()
    {
        PlayLevel(1);
        Do("enter Player Sea");
        // Entering the sea turns child 0 off and children 4 and 8 on, and leaving turns them back.
        Assert.Equal((false, true, true), (Active("Player", 0), Active("Player", 4), Active("Player", 8)));
        Do("exit Player Sea");
        Assert.Equal((true, false, false), (Active("Player", 0), Active("Player", 4), Active("Player", 8)));
    }

    [Fact]
    public void SlowCarIsRightedAfterThreeSeconds()
    {
        PlayLevel(1);
        // The respawn counter is zeroed before tilting the car, so the 3 s count starts here.
        Find("Player").GetComponent<MyCarControl>().respawnCounter = 0;
        Find("Player").transform.eulerAngles = new Vector3(0, 90, 30);
        Do("wait 2.9");
        Assert.Equal(30f, Find("Player").transform.eulerAngles.z, 2);
        Do("wait 0.2");
        // At 3.1 s the roll is cleared and the yaw of 90 is kept. The exact match relies on the
        // Transform stub rounding Euler angles to three decimals.
        Assert.Equal(new Vector3(0, 90, 0), Find("Player").transform.eulerAngles);
    }

    [Fact]
    public void ResultMenusKeepTheReasonsPanelAndSaveTheStars()
    {
        Start();
        Constants.gameOverReason = 0;
        Do("open Menu/LevelFailMenu");
        // gameOverReason 0 picks the TimeOut panel.
        Assert.Null(Find("Accident"));
        Assert.NotNull(Find("TimeOut"));
        // When no stars are saved, the menu writes twenty zeros joined by commas.
        Assert.Equal(string.Join(",", new int[20]), PlayerPrefs.GetString("starsPerLevel"));
        // The prefs are cleared so the clear menu has to write the stars itself.
        PlayerPrefs.DeleteAll();
        Do("open Menu/LevelClearMenu");
        Assert.Equal(string.Join(",", new int[20]), PlayerPrefs.GetString("starsPerLevel"));
    }

    [Fact]
    public void MenuCarDrivesOnAndTheRoadsWrapRound()
    {
        Start();
        float z = Find("MenuCar").transform.position.z;
        Do("wait 1");
        // The menu car moves 5 units a second towards negative z.
        Assert.Equal(z - 5, Find("MenuCar").transform.position.z, 2);
        Do("enter MenuCar Road02/Trigger");
        // Entering a road's trigger puts the next road 3024 units further along negative z and
        // places one clone at that road's z.
        Assert.Equal(Find("Road02").transform.position.z - 3024, Find("Road03").transform.position.z);
        Assert.Single(GameObject.FindObjectsOfType<GameObject>(), g => g.name.EndsWith("(Clone)") && g.transform.position.z == Find("Road03").transform.position.z);
        Do("enter MenuCar Road05/Trigger");
        // Road05's trigger moves Road01, so the five roads form a loop.
        Assert.Equal(Find("Road05").transform.position.z - 3024, Find("Road01").transform.position.z);
    }

    [Fact]
    public void CrossPromotionOpensTheGameAndRotatesThePromotedGames()
    {
        Start();
        string first = Constants.CrossPromotionGameUrl;
        Assert.Same(Constants.MenuAdsSprite, Find("MenuAds").GetComponent<UnityEngine.UI.Image>().sprite);
        string output = Output(() => Do("click MenuAds"));
        Assert.Contains("Open URL: " + first, output);
        Assert.Contains("Analytics event: MenuIconClicked", output);
        // A click opens the current game, logs the analytics event and moves on. The second click
        // returns to the first, so this rotation holds two games.
        Assert.NotEqual(first, Constants.CrossPromotionGameUrl);
        Do("click MenuAds");
        Assert.Equal(first, Constants.CrossPromotionGameUrl);
    }

    [Fact]
    public void CrossPromotionHidesWithoutASprite()
    {
        // Host.Start is called without the wait, so the sprites are cleared before any game time
        // runs.
        Host.Start(RuntimePlatform.Android);
        Constants.MenuAdsSprite = null;
        Constants.QuitAdsSprite = null;
        Do("open Menu/QuitMenu");
        Assert.Null(Find("MenuAdsPanel"));
        Assert.False(Find("QuitMenuAd").GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void QuitDialogCancelsOrQuits()
    {
        Start();
        Do("open Menu/QuitMenu", "click Cancel");
        Assert.Null(Find("QuitMenu"));
        // The file is deleted so that its presence after Quit shows that quitting saved the prefs.
        File.Delete("PlayerPrefs.txt");
        Do("open Menu/QuitMenu", "click Quit");
        Assert.True(Application.hasQuit && File.Exists("PlayerPrefs.txt"));
    }

    [Fact]
    public void AdsAtLevelStartLogTheFailedInterstitialRequest()
    {
        // The whole level start is captured, so the message may be printed anywhere from the first
        // click to the end of loading.
        Assert.Contains("Interstitial ad failed to load: No ad network to serve", Output(() => PlayLevel(1)));
    }
}
