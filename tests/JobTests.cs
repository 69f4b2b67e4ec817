/*
 * Plays each job of the game the way a user would, through the command strings that GameTest.Play
 * runs, with every test starting from the fresh state the base constructor sets up. The assertions
 * show the scene numbering the tests depend on: 1 is the splash, 2 the main menu, 3 the level
 * select and 4 the gameplay. After the commands run, each test checks active objects, UI text,
 * component fields, GameManager state and saved Preferences. Play also fails on any printed error,
 * so every command sequence doubles as a check that nothing threw.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, each played from the example as a user plays it.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void SplashRequestsTheAdsThenOpensTheMainMenuAfterSevenSeconds()
    {
        // After 6.9 seconds all four ad requests have been printed and scene 1 is still loaded.
        // Another 0.2 seconds reaches scene 2, so the switch falls between 6.9 and 7.1 seconds.
        string shown = Play("load 1", "wait 6.9");
        foreach (string call in new[] { "RequestBanner", "requestMainMenuInterstitial", "requestlevelselInterstitial", "requestgameplayInterstitial" })
            Assert.Contains("Ads: " + call, shown);
        Assert.Equal(1, Application.loadedLevel);

        Play("wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuRunsTimeShowsTheAdsAndCountsTheVisit()
    {
        // Time is stopped before loading, so the later check shows the main menu itself sets the
        // time scale back to 1.
        Time.timeScale = 0;
        string shown = Play("load 2", "wait 0.02");

        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Ads: ShowBanner", shown);
        Assert.Contains("Ads: ShowMainMenuInterstitial", shown);
        Assert.False(Active("RateUs"));
        // With an empty save, the first visit leaves the RateUs panel hidden and counts RateUs up
        // from 0 to 1.
        Assert.Equal(1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void MainMenuButtons()
    {
        // RateUsBtn prints a store OpenURL and sets isRate to 1. RateLater then clears it to 0,
        // and SendMail sets it back to 1.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Play("load 2", "wait 0.02", "call MainMenu RateUsBtn"));
        Assert.Equal(1, Preferences.Instance.isRate);
        Play("call MainMenu RateLater");
        Assert.Equal(0, Preferences.Instance.isRate);
        Play("call MainMenu SendMail");
        Assert.Equal(1, Preferences.Instance.isRate);

        // The short wait lets the Escape press be handled before the exit dialog is checked.
        Play("key Escape", "wait 0.02");
        Assert.True(Active("ExitDialog"));

        Play("call MainMenu PlayBtn");
        Assert.Equal(3, Application.loadedLevel);
        // PlayBtn has already moved to scene 3, so the menu is loaded again before Exit is called.
        Play("load 2", "call MainMenu Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelSelectLocksPagesAndStartsTheChosenLevel()
    {
        // With Level 3 unlocked, buttons up to LevelBtn3 are interactable and LevelBtn4 is not,
        // even though it is still shown.
        Preferences.Instance.Level = 3;
        Assert.Contains("Ads: ShowLevelSelectionInterstitial", Play("load 3", "wait 0.02"));
        Assert.True(Get<Button>("LevelBtn3").interactable);
        Assert.False(Get<Button>("LevelBtn4").interactable);
        Assert.False(Active("backButton"));

        // The first page holds LevelBtn5 and the second holds LevelBtn6. The back button is hidden
        // on the first page and the next button on the second.
        Play("call LevelSelect ShowNext");
        Assert.False(Active("LevelBtn5"));
        Assert.True(Active("LevelBtn6"));
        Assert.True(Active("backButton"));
        Assert.False(Active("nextButton"));
        Play("call LevelSelect ShowBack");
        Assert.True(Active("LevelBtn5"));
        Assert.False(Active("LevelBtn6"));

        // Within 0.04 seconds of StartLevel the load screen is up with its fill bar at 1. By 0.06
        // seconds scene 4 is loaded with CurrentLevel 2 and SessionStatus 1.
        Play("call LevelSelect PlayLevel 2", "call LevelSelect StartLevel", "wait 0.04");
        Assert.True(Active("Load_Screen"));
        Assert.Equal(1, Get<Slider>("FillBar").value);
        Play("wait 0.02");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal(1, GameManager.Instance.SessionStatus);

        // From the level select, BackBtn goes to scene 2 and Escape goes to scene 1, not the menu.
        // GameQuit sets Engine.quit.
        Play("load 3", "call LevelSelect BackBtn");
        Assert.Equal(2, Application.loadedLevel);
        Play("load 3", "key Escape", "wait 0.02");
        Assert.Equal(1, Application.loadedLevel);
        Play("load 3", "call LevelSelect GameQuit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelStartSpawnsTheMachinesAndHoldsTimeUntilTheInstructionIsHidden()
    {
        // The instruction is deliberately not hidden here. Level n is stored at Levels[n - 1], so
        // level 2 is Levels[1].
        string shown = Play("load 3", "call LevelSelect PlayLevel 2", "call LevelSelect StartLevel", "wait 0.1");
        Level_Data level = Get<LevelManager>("LevelManager").Levels[1];
        GameObject excavator = Find("Excavator"), truck = Find("Truck");

        Assert.Contains("Ads: DestroyBanner", shown);
        // Level 2 spawns both the excavator and the truck with their controls. The claw excavator
        // stays inactive, and the excavator alone takes the Player tag and the camera.
        Assert.True(excavator.activeSelf && truck.activeSelf && Active("Level2") && Active("Timer") && Active("ExcavatorControls"));
        Assert.False(Active("ClawExcavator"));
        Assert.Equal(level.PrimarySpawnPoint.position, excavator.transform.position);
        Assert.Equal(level.SecondarySpawnPoint.rotation, truck.transform.rotation);
        Assert.Equal("Player", excavator.tag);
        Assert.Same(excavator.transform, Get<RCCCarCamera>("MainCamera").playerCar);
        Assert.Same(truck, GameManager.Instance.secPlayer);
        Assert.Equal(4, GameManager.Instance.Objectives);
        Assert.Equal(level.Instruction, Get<Text>("InstructionText").text);
        Assert.True(Active("Instruction_Panel") && AudioListener.pause);
        Assert.Equal(0, Time.timeScale);

        // Time scale is 0 while the instruction shows, so two seconds pass with the timer text
        // still unset and the truck still non-kinematic. Both change only after HideInstruction.
        Play("wait 2");
        Assert.Null(Get<Text>("Timer_txt").text);
        Assert.False(truck.GetComponent<Rigidbody>().isKinematic);

        Play("call LevelManager HideInstruction", "wait 1.02");
        Assert.False(Active("Instruction_Panel") || AudioListener.pause);
        Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
        // About one second after time resumes, the level 2 timer reads 02:58.
        Assert.Equal("02:58", Get<Text>("Timer_txt").text);
    }

    [Fact]
    public void LevelTimerCountsDownTurnsRedForTheLastFifteenSecondsAndLosesAtZero()
    {
        StartLevel(3);
        // Fourteen seconds into level 3 the display reads 00:16 and is not yet red. One more
        // second gives 00:15, the first red value, and turns on the countdown sound.
        Play("wait 14");
        Text timer = Get<Text>("Timer_txt");
        Assert.Equal("00:16", timer.text);
        Assert.NotEqual(Color.red, timer.color);

        Play("wait 1");
        Assert.Equal("00:15", timer.text);
        Assert.Equal(Color.red, timer.color);
        Assert.True(Active("CoundDownSFX"));

        // After 29.1 seconds in total the display has reached 00:00, the status is Loose and the
        // failed sound has played. The LevelFailed panel follows two seconds later, with the text
        // held at 00:00.
        Play("wait 14.1");
        Assert.Equal("00:00", timer.text);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.False(Active("CoundDownSFX"));
        Assert.Same(Get<LevelManager>("LevelManager").SFX_Elements.LevelFailedSFX, Get<AudioSource>("FXAudioSource").played);

        Play("wait 2");
        Assert.True(Active("LevelFailed"));
        Assert.Equal("00:00", timer.text);
    }

    [Fact]
    public void FinishedLevelUnlocksTheNextAndShowsLevelCompleteAfterTwoSeconds()
    {
        StartLevel(1);
        // Three rounds of scooping sand and entering the red area complete level 1.
        for (int i = 0; i < 3; i++)
            Play("enter Excavator SandCollider", "enter Excavator RedArea");

        Assert.Same(Get<LevelManager>("LevelManager").SFX_Elements.LevelCompleteSFX, Get<AudioSource>("FXAudioSource").played);
        Assert.False(Active("Background_SFX"));
        Assert.True(Active("Dump"));
        // The complete panel, the level 2 unlock and the gameplay interstitial all wait until
        // between 1.9 and 2.1 seconds after finishing. Time stops when the panel shows.
        Play("wait 1.9");
        Assert.False(Active("LevelComplete"));
        Assert.Equal(1, Preferences.Instance.Level);

        Assert.Contains("Ads: ShowGamePlayInterstitial", Play("wait 0.2"));
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("LevelFailed") || Active("FinalComplete"));
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void InLevelMenu()
    {
        StartLevel(1);
        // Pausing prints the level selection interstitial, then stops time and pauses audio.
        // Resuming undoes both.
        Assert.Contains("Ads: ShowLevelSelectionInterstitial", Play("call LevelManager PauseGame"));
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        Play("call LevelManager ResumeGame");
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);

        // Turning CamToggle on disables the car camera and points the orbit camera at the
        // excavator. Turning it off reverses this.
        Play("set CamToggle Toggle.isOn true", "call LevelManager CamChange");
        Assert.False(Get<RCCCarCamera>("MainCamera").enabled);
        Assert.Same(Find("Excavator").transform, Get<RCCCameraOrbit>("MainCamera").target);
        Play("set CamToggle Toggle.isOn false", "call LevelManager CamChange");
        Assert.True(Get<RCCCarCamera>("MainCamera").enabled);
        Assert.False(Get<RCCCameraOrbit>("MainCamera").enabled);

        Play("key Escape", "wait 0.02");
        Assert.True(Active("GameExit"));

        // RetryLevel reloads scene 4 on the same level with the exit dialog closed.
        Play("call LevelManager RetryLevel", "wait 0.02");
        Assert.Equal(4, Application.loadedLevel);
        Assert.False(Active("GameExit"));
        Assert.True(Active("Level1"));

        // NextLevel goes through the level select, scene 3, with CurrentLevel already advanced
        // from 1 to 2.
        Play("call LevelManager NextLevel");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);

        Play("load 4", "call LevelManager MainMenu");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void ExcavatorArmTurnsWithinItsLimitsWithTheMachineSound()
    {
        StartLevel(1);
        Assert.False(Active("ClawSliders"));
        AudioSource sound = Get<AudioSource>("Excavator");

        // A slider at 0.5 is neutral, while 1 and 0 drive a joint each way. After 0.5 seconds the
        // body has turned to 30 degrees and the arm to 345, that is -15.
        Play("set Body_Slider Slider.value 1", "set Arm_Slider Slider.value 0", "wait 0.5");
        Assert.Equal(30, Find("Body").transform.localEulerAngles.y);
        Assert.Equal(345, Find("Arm").transform.localEulerAngles.x);
        Assert.True(sound.isPlaying);

        // The body slider is still at 1, yet after a further second the body is held at 60 degrees
        // and the machine sound has stopped. The sound follows actual joint movement, not slider
        // position.
        Play("set Arm_Slider Slider.value 0.5", "wait 1");
        Assert.Equal(60, Find("Body").transform.localEulerAngles.y);
        Assert.False(sound.isPlaying);

        Play("set Hand_Slider Slider.value 1", "wait 0.1");
        Assert.Equal(12, Find("Hand").transform.localEulerAngles.x);

        // The elbow also drives the sound: it plays while the elbow slider is off centre and stops
        // when the slider is centred.
        Play("set Body_Slider Slider.value 0.5", "set Hand_Slider Slider.value 0.5", "set Elbow_Slider Slider.value 1", "wait 0.02");
        Assert.True(sound.isPlaying);
        Play("set Elbow_Slider Slider.value 0.5", "wait 0.02");
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void ClawArmMirrorsItsClawsAndKeepsTheHandLevel()
    {
        StartLevel(4);
        ExcavatorClawControls claw = Get<ExcavatorClawControls>("ClawExcavator");

        // Opening the claw mirrors its halves, the right at 330 (-30) and the left at 30, and
        // reports ClawState false. Driving the arm and hand leaves Hand_T at (0, 60, 0).
        Play("set Claw_Slider Slider.value 0", "set Arm_Slider Slider.value 1", "set Hand_Slider Slider.value 1", "wait 0.5");
        Assert.Equal(330, claw.Claw_Right.localEulerAngles.x);
        Assert.Equal(30, claw.Claw_Left.localEulerAngles.x);
        Assert.False(claw.ClawState);
        Assert.Equal(new Vector3(0, 60, 0), claw.Hand_T.localEulerAngles);
        Assert.True(Get<AudioSource>("ClawExcavator").isPlaying);

        // Closing brings both claw halves back to 0 and ClawState to true.
        Play("set Claw_Slider Slider.value 1", "set Arm_Slider Slider.value 0.5", "set Hand_Slider Slider.value 0.5", "wait 0.5");
        Assert.Equal(0, claw.Claw_Right.localEulerAngles.x);
        Assert.Equal(0, claw.Claw_Left.localEulerAngles.x);
        Assert.True(claw.ClawState);
    }

    [Fact]
    public void ExcavatorLoadsTheTruckThenHandsOverToItBehindAFade()
    {
        StartLevel(2);
        // Before any loading the count reads 0/3 and the parking area is hidden.
        Play("wait 1.1");
        Text count = Get<Text>("SandTextCount");
        Assert.Equal("0/3", count.text);
        Assert.False(Active("ParkingArea"));

        // A scoop shows the sand in the bucket and sets the dune's height to -0.15. Loading it
        // hides the sand, shows Load1, counts 1/3 and lowers Objectives from 4 to 3.
        Play("enter Excavator SandCollider");
        Assert.True(Active("Sand"));
        Assert.Equal(-0.15f, Find("SandDune").transform.position.y);
        Play("enter Excavator LoadSand");
        Assert.False(Active("Sand"));
        Assert.Equal("1/3", count.text);
        Assert.True(Active("Load1"));
        Assert.Equal(3, GameManager.Instance.Objectives);

        // The third load freezes the excavator and drops its Player tag, handing control to the
        // truck.
        Play("enter Excavator SandCollider", "enter Excavator LoadSand", "enter Excavator SandCollider", "enter Excavator LoadSand");
        Assert.True(Active("Load3"));
        Assert.False(Active("SandText"));
        Assert.Equal("Untagged", Find("Excavator").tag);
        Assert.True(Get<Rigidbody>("Excavator").isKinematic);

        // Half a second later the fader is about half opaque. At one second the truck holds the
        // tag, physics, both cameras and the minimap target, and the parking area with its minimap
        // item is shown.
        Play("wait 0.5");
        Image fade = Get<Image>("Fader");
        Assert.InRange(fade.color.a, 0.4f, 0.6f);
        Play("wait 0.5");
        GameObject truck = Find("Truck");
        Assert.Equal("Player", truck.tag);
        Assert.False(truck.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Active("ExcavatorControls"));
        Assert.Same(truck.transform, Get<RCCCarCamera>("MainCamera").playerCar);
        Assert.Same(truck.transform, Get<RCCCameraOrbit>("MainCamera").target);
        Assert.Same(truck, GameManager.Instance.miniMap.m_Target);
        Assert.True(Active("ParkingArea") && Get<bl_MiniMapItem>("ParkingArea").enabled);

        // The fader is clear again after a further 1.1 seconds.
        Play("wait 1.1");
        Assert.Equal(0, fade.color.a);
    }

    [Fact]
    public void ClawGrabsAPipeAndCountsItsDropWhenOpened()
    {
        StartLevel(3);
        Text count = Get<Text>("PipeTextCount");
        Assert.Equal("0/2", count.text);

        // A closed claw picks Pipe1 up by parenting it to ClawHand and removing its rigidbody.
        // Pipe1M is then not found.
        Play("enter Claw Pipe1", "wait 0.02");
        GameObject pipe = Find("Pipe1");
        Assert.Same(Find("ClawHand").transform, pipe.transform.parent);
        Assert.Null(pipe.GetComponent<Rigidbody>());
        Assert.Null(GameObject.Find("Pipe1M"));

        // Opening the claw drops the pipe with a new rigidbody of mass 10, counts it as 1/2 and
        // shows Pipe2M.
        Play("set Claw_Slider Slider.value 0", "wait 0.5");
        Assert.Null(pipe.transform.parent);
        Assert.Equal(10, pipe.GetComponent<Rigidbody>().mass);
        Assert.Equal("1/2", count.text);
        Assert.True(Active("Pipe2M"));
    }

    [Fact]
    public void OpenClawTouchingAPipeNeitherCarriesNorCountsIt()
    {
        StartLevel(3);
        // When the claw opens before touching the pipe, Pipe1 stays under Level3 and is not
        // counted.
        Play("set Claw_Slider Slider.value 0", "wait 0.5", "enter Claw Pipe1", "wait 0.1");
        GameObject pipe = Find("Pipe1");
        Assert.Same(Find("Level3").transform, pipe.transform.parent);
        Assert.Equal("0/2", Get<Text>("PipeTextCount").text);
    }

    [Fact]
    public void PipeTouchingTheHazardLosesTheLevel()
    {
        StartLevel(3);
        // A pipe touching the hazard loses level 3 at once. LevelFailed shows within 2.1 seconds
        // and Level stays at 1.
        Play("enter PipeHazard Pipe1");
        Assert.Equal("Loose", GameManager.Instance.GameStatus);

        Play("wait 2.1");
        Assert.True(Active("LevelFailed"));
        Assert.False(Active("LevelComplete"));
        Assert.Equal(1, Preferences.Instance.Level);
    }

    [Fact]
    public void RoadPainterPaintsEachPatchOnce()
    {
        StartLevel(9);
        // Entering the same patch twice lowers Objectives only once, leaving 2 of level 9's three
        // patches.
        Play("enter RoadPainter Patch1", "enter RoadPainter Patch1");
        Assert.Equal(2, GameManager.Instance.Objectives);
        Assert.True(Get<MeshRenderer>("Patch1").enabled);

        Play("enter RoadPainter Patch2", "enter RoadPainter Patch3", "wait 2.1");
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void RollerCountsEachPatchOnceOnLeavingItAndFinishesTheGame()
    {
        Preferences.Instance.Level = 10;
        StartLevel(10);
        // Entering a patch does not count it. Only the first exit does, so Objectives goes from 3
        // to 2 and the patch becomes solid.
        Play("enter Roller Patch1");
        Assert.Equal(3, GameManager.Instance.Objectives);
        Play("exit Roller Patch1", "exit Roller Patch1");
        Assert.Equal(2, GameManager.Instance.Objectives);
        Assert.True(Get<MeshRenderer>("Patch1").enabled);
        Assert.False(Get<BoxCollider>("Patch1").isTrigger);

        // Finishing level 10 shows FinalComplete instead of LevelComplete and unlocks nothing past
        // 10.
        Play("exit Roller Patch2", "exit Roller Patch3", "wait 2.1");
        Assert.True(Active("FinalComplete"));
        Assert.False(Active("LevelComplete"));
        Assert.Equal(10, Preferences.Instance.Level);

        // On the last level, NextLevel goes straight back to scene 4 with CurrentLevel still 10.
        Play("call LevelManager NextLevel");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(10, GameManager.Instance.CurrentLevel);
    }

    [Fact]
    public void TutorialStepsItsCardsThenClosesThePanel()
    {
        // Tip1 is showing while the instruction panel is still up.
        Play("load 3", "call LevelSelect PlayLevel 1", "call LevelSelect StartLevel", "wait 1");
        Assert.True(Active("Tip1"));
        // Tip1 lasts between 2.9 and 3.1 seconds after the instruction is hidden. Tip2 and Tip3
        // then follow about five seconds apart, and the MsgPanel closes after Tip3.
        Play("call LevelManager HideInstruction", "wait 2.9");
        Assert.True(Active("Tip1"));
        Play("wait 0.2");
        Assert.False(Active("Tip1"));
        Assert.True(Active("Tip2"));
        Play("wait 5");
        Assert.True(Active("Tip3"));
        Play("wait 5");
        Assert.False(Active("Tip3") || Active("MsgPanel"));
    }

    [Fact]
    public void MinimapFollowsTheSpawnedPlayer()
    {
        StartLevel(9);
        // Level 9 registers the scene's MiniMap in GameManager and has it follow the spawned
        // RoadPainter.
        Assert.Same(Get<bl_MiniMap>("MiniMap"), GameManager.Instance.miniMap);
        Assert.Same(Find("RoadPainter"), GameManager.Instance.miniMap.m_Target);
    }
}
