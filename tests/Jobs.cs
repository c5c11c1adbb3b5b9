// One test a job, each walked from the start as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityHost;
using Xunit;

/// <summary>
/// Every test starts at the splash screen through the Game constructor, and the scene is then
/// driven only by player commands or by direct loads.
/// </summary>
public class Jobs : Game
{
    [Theory, InlineData(true), InlineData(false)]
    public void SplashStartsMenuAndResetsStoryFlags(bool promo)
    {
        Server();
        // Both keys are set to 1 first, so reading 0 afterwards shows that the splash cleared
        // them.
        PlayerPrefs.SetInt("once1", 1); PlayerPrefs.SetInt("level1", 1);
        R("wait 1", "click SplashScript StartGame " + promo);
        Assert.Equal("Menu", Scene);
        // Only the promo path of StartGame opens the link that the promo server supplies; false
        // must open nothing.
        Assert.Equal(promo, Log.Contains("OpenURL: https://www.studio-promo.example/games/2"));
        Assert.Equal("once1=0 level1=0", Keys("once1 level1"));
    }

    [Fact]
    public void CrossPromoFromServer()
    {
        Server();
        R("wait 1");
        // One second in, the cross promo popup is shown and the loading popup is already hidden.
        Assert.Equal("10", Ons("CrossPopUp LoadingPopUp"));
        var s = C<Image>("crossImageSprite").sprite;
        // The sprite covers the whole 64 by 48 texture, so its rect matches the texture size.
        Assert.Equal((64, 48, 64f, 48f), (s.texture.width, s.texture.height, s.rect.width, s.rect.height));
        Assert.Equal("Like the dive? Rate us! (promo server)", ReadXML.rateme_text);
        Assert.Equal("0", ReadXML.rateme_id);
        Assert.Equal("https://www.studio-promo.example/games/2", ReadXML.downloadNow_gotolink);
        Assert.Equal(32, ReadXML.imgdownloadnow.width);
    }

    [Fact]
    public void MenuIntro()
    {
        R("click SplashScript StartGame false");
        // The coins are stored after StartGame but before the menu shows its score, and menu_score
        // must then read this 750.
        PlayerPrefs.SetInt("TotalCoins", 750);
        R("wait 2.2");
        // menuUI[6] and menuUI[10] swap between 2.2 and 3.2 seconds: first only [10] is on, then
        // only [6].
        Assert.Equal("01", Ons("menuUI[6] menuUI[10]"));
        R("wait 1");
        Assert.Equal("10", Ons("menuUI[6] menuUI[10]"));
        // Precision 3 compares after rounding to three decimals.
        Assert.Equal(-590, O("menuUI[7]").transform.localPosition.x, 3);
        Assert.Equal("750", Txt("menu_score"));
        // These are the defaults a first menu visit must leave behind.
        Assert.Equal("Quality=1 Control=0 TotalLevelUnlocked=1 LevelSelected=1 Music=1 FirstRun=1",
            Keys("Quality Control TotalLevelUnlocked LevelSelected Music FirstRun"));
        Assert.True(GoogleMobileAdsDemoScript.instance.interstitial.IsLoaded());
        Assert.True(C<AudioSource>("BgSound").isPlaying);
    }

    [Fact]
    public void MusicOnOff()
    {
        Load("Menu");
        // The 0.1 second wait lets the freshly loaded menu start before the first click; each
        // click toggles the pref, the button sprite and the camera's AudioListener together.
        R("wait 0.1", "click MenuUi SwitchMusicControl");
        Assert.Equal((0, "music_OFF", false), (P("Music"), Sprites("MusicBtn"), Camera.main.GetComponent<AudioListener>().enabled));
        R("click MenuUi SwitchMusicControl");
        Assert.Equal((1, "music_ON", true), (P("Music"), Sprites("MusicBtn"), Camera.main.GetComponent<AudioListener>().enabled));
    }

    [Theory, InlineData("CheckArrow", 0, "arrow_ON tilt_OFF steer_Off"), InlineData("CheckTilt", 1, "arrow_OFF tilt_ON steer_Off"),
     InlineData("CheckSteer", 2, "arrow_OFF tilt_OFF steer_ON")]
    public void Controls(string click, int control, string sprites)
    {
        Load("Menu");
        // CheckSteer is clicked first so each case starts from a known state; for the CheckSteer
        // row the second click must leave steering on rather than toggle it off.
        R("wait 0.1", "click MenuUi CheckSteer", "click MenuUi " + click);
        Assert.Equal(control, P("Control"));
        Assert.Equal(sprites, Sprites("ArrowBtn TiltBtn SteerBtn"));
    }

    [Theory, InlineData("CheckLowQuality", 0, "low_ON medium_OFF high_OFF"), InlineData("CheckMediumQuality", 1, "low_OFF medium_ON high_OFF"),
     InlineData("CheckHighQuality", 2, "low_OFF medium_OFF high_ON")]
    public void Quality(string click, int quality, string sprites)
    {
        Load("Menu");
        // CheckLowQuality is clicked first for the same reason, so the low row shows that a repeat
        // click keeps low selected.
        R("wait 0.1", "click MenuUi CheckLowQuality", "click MenuUi " + click);
        Assert.Equal(quality, P("Quality"));
        Assert.Equal(sprites, Sprites("LowBtn MediumBtn HighBtn"));
    }

    [Fact]
    public void MenuButtons()
    {
        R("click SplashScript StartGame false", "wait 3", "click MenuUi buttoClick RateMeBtn", "click MenuUi Exitbtn");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.underwatergame", Log);
        Assert.True(On("Exit"));
        R("click MenuUi Exitno", "click MenuUi SettingPageAnimation");
        Assert.False(On("Exit"));
        // A scale below 0.5 right after the click shows the settings page grows in from small;
        // after the 0.7 second wait it and the credits page must be back at full scale.
        Assert.InRange(O("menuUI[15]").transform.localScale.x, 0f, 0.5f);
        R("click MenuUi CreditPageAnimation");
        Assert.InRange(O("menuUI[14]").transform.localScale.x, 0f, 0.5f);
        R("click MenuUi PlaySound BTN", "wait 0.7");
        Assert.Equal(1, C<AudioSource>("ButtonSound").OneShots);
        Assert.Equal(Vector3.one, O("menuUI[15]").transform.localScale);
        Assert.Equal(Vector3.one, O("menuUI[14]").transform.localScale);
        R("click MenuUi buttoClick TapToContinue");
        // TapToContinue turns on menuUI[11] and [12] while [6] stays on, and the Upgrade scene
        // follows within 1.1 seconds.
        Assert.Equal("011", Ons("menuUI[6] menuUI[11] menuUI[12]"));
        R("wait 1.1");
        Assert.Equal("Upgrade", Scene);
        R("click UpgradeScript onButtonClick BackButton", "wait 1.1", "click MenuUi ExitYes");
        // Leaving the upgrade screen leads back to the menu, where ExitYes must ask the host to
        // quit.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void StoryPagesShownOnce()
    {
        Load("Menu");
        R("wait 0.1");
        string pages = "storybg storybg2 luna";
        Assert.Equal("100", Ons(pages));
        // Each click is checked against the storybg, storybg2 and luna flags in that order: skips
        // hide everything, Next shows the second page, Next2 shows luna, and lunaplay closes it.
        foreach (var (click, shown) in new[] { ("skip1", "000"), ("Next", "010"), ("skip2", "000"), ("Next2", "001"), ("lunaplay", "000") })
        {
            R("click MainStoryPage " + click);
            Assert.Equal(shown, Ons(pages));
        }
        Load("Menu");
        R("wait 0.1");
        // After a reload no page shows, so the finished story is remembered across scene loads.
        Assert.Equal("000", Ons(pages));
    }

    [Fact]
    public void BrowseCharacters()
    {
        Load("Upgrade");
        R("wait 0.1");
        // The first character is free; upgradeUI[1] on with [2] off is the state this and the
        // purchase test both expect for an owned character.
        Assert.Equal(("Free", "10"), (Txt("truckPriceText"), Ons("upgradeUI[1] upgradeUI[2]")));
        R("click UpgradeScript onButtonClick rightArrow");
        Assert.Equal("110101", Ons("arrowBtn[0] arrowBtn[1] truckModel[0] truckModel[1] truckInfo[0] truckInfo[1]"));
        Assert.Equal("1000", Txt("truckPriceText"));
        R("click UpgradeScript onButtonClick leftArrow");
        Assert.Equal("0110", Ons("arrowBtn[0] arrowBtn[1] truckModel[0] truckModel[1]"));
        // After the left press the index is 0, and five right presses go 1, 2, 3, 4 and then stay
        // at 4: the right arrow hides and the price reads 5000.
        for (int i = 0; i < 5; i++) R("click UpgradeScript onButtonClick rightArrow");
        Assert.Equal("1001", Ons("arrowBtn[0] arrowBtn[1] truckModel[3] truckModel[4]"));
        Assert.Equal("5000", Txt("truckPriceText"));
    }

    [Fact]
    public void BuyCharacterWithCoins()
    {
        Load("Upgrade");
        R("wait 0.1", "click UpgradeScript GoToDownload", "click UpgradeScript onButtonClick rightArrow", "click UpgradeScript onButtonClick buyBtn");
        // GoToDownload grants coins, and buying the second character for 1000 leaves 4000, so the
        // grant is 5000. TruckId1 drops to 0 once bought, and TruckID selects it.
        Assert.Equal("TotalCoins=4000 TruckId1=0 TruckID=1", Keys("TotalCoins TruckId1 TruckID"));
        Assert.Equal("4000 Purchase Successful! Purchased", Txt("totalCoinsText") + " " + Txt("NEC") + " " + Txt("truckPriceText"));
        Assert.Equal("BuySound", C<AudioSource>("BuySound").LastOneShot);
        R("wait 1.2");
        // The notice slides back to y 0 within 1.2 seconds.
        Assert.Equal(0, O("NEC").transform.localPosition.y, 3);
        // Three more presses reach the last character at 5000, more than the 4000 held, so the
        // coins and TruckId4 stay as they were.
        R("click UpgradeScript onButtonClick rightArrow", "click UpgradeScript onButtonClick rightArrow", "click UpgradeScript onButtonClick rightArrow",
          "click UpgradeScript onButtonClick buyBtn");
        Assert.Equal("TotalCoins=4000 TruckId4=1 TruckID=1", Keys("TotalCoins TruckId4 TruckID"));
        Assert.Equal("Not Enough Coin!", Txt("NEC"));
        Assert.Equal(1, C<AudioSource>("NECSound").OneShots);
        Load("Upgrade");
        R("wait 0.1");
        // After a reload the selected character shows as purchased with the owned-state buttons.
        Assert.Equal(("Purchased", "10"), (Txt("truckPriceText"), Ons("upgradeUI[1] upgradeUI[2]")));
    }

    [Fact]
    public void UpgradeNavigation()
    {
        Server();
        ToUpgrade();
        Assert.Equal("Upgrade", Scene);
        R("click UpgradeScript onButtonClick SpinBtn");
        Assert.True(On("fortuneWheel") && C<AudioSource>("BgSound").mute);
        R("click UpgradeScript onButtonClick fortuneWheelBackBtn");
        Assert.False(On("fortuneWheel"));
        R("click UpgradeScript onButtonClick downloadOtherGame", "click UpgradeScript GoToDownload");
        // Splitting on the link and subtracting one counts its occurrences: one from each download
        // click.
        Assert.Equal(2, Log.Split("OpenURL: https://www.studio-promo.example/games/2").Length - 1);
        Assert.Equal(5000, P("TotalCoins"));
        R("click UpgradeScript onButtonClick BackButton", "wait 1.1");
        Assert.Equal("Menu", Scene);
        // Pressing play with the second character shown must leave TruckID at 1.
        R("wait 1", "click MenuUi buttoClick TapToContinue", "wait 1.5", "click UpgradeScript onButtonClick rightArrow", "click UpgradeScript onButtonClick playBtn");
        // upgradeUI[3] and [4] show during the 1.1 second change to LevelSelection.
        Assert.Equal("11", Ons("upgradeUI[3] upgradeUI[4]"));
        R("wait 1.1");
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(1, P("TruckID"));
    }

    [Fact]
    public void RewardsPopup()
    {
        Load("Upgrade");
        R("wait 0.1", "click RewardsBtn Click");
        Assert.True(On("SharePopUpAnimation"));
        // Right after opening, the first reward button is still small; one second later the last
        // button must have reached full scale.
        Assert.InRange(O("buttons[0]").transform.localScale.x, 0f, 0.5f);
        R("wait 1");
        Assert.Equal(Vector3.one, O("buttons[5]").transform.localScale);
        R("click SharePopUpAnimation onBtnClick youTubeSubscribe", "click SharePopUpAnimation onBtnClick fbLike", "click SharePopUpAnimation onBtnClick watchVideo",
          "click SharePopUpAnimation onBtnClick rate Us");
        // The four rewards together bring the coins to 5700 and mark the rating as done.
        Assert.Equal("TotalCoins=5700 RateDone=1", Keys("TotalCoins RateDone"));
        foreach (var line in new[] { "OpenURL: https://www.youtube.com/channel/CHANNEL_ID", "OpenURL: https://www.facebook.com/examplestudio/",
            "Unity Ads: showing rewardedVideo ad", "OpenURL: https://play.google.com/store/apps/details?id=com.torletix.aquaman" })
            Assert.Contains(line, Log);
        R("click SharePopUpAnimation closeBtn");
        Assert.False(On("SharePopUpAnimation"));
    }

    [Fact]
    public void StoreDeclinedThenPaid()
    {
        Load("LevelSelection");
        // The store in this setup declines both payments, so no pref may change.
        R("wait 0.1", "click Purchaser BuyNoads", "click Purchaser BuyUnlockAll");
        Assert.Contains("Store: payment for noads declined", Log);
        Assert.Contains("Store: payment for unlockall declined", Log);
        Assert.Equal("NoAdsDone=0 TotalLevelUnlocked=0 TruckId3=1", Keys("NoAdsDone TotalLevelUnlocked TruckId3"));
        var shop = C<Purchaser>("Purchaser");
        // Calling ProcessPurchase directly plays the part of a completed payment for each product
        // id.
        shop.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("noads", ProductType.NonConsumable))));
        shop.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("unlockall", ProductType.NonConsumable))));
        // unlockall opens all ten levels and sets every TruckId to 0, the owned value seen in
        // BuyCharacterWithCoins.
        Assert.Equal("NoAdsDone=1 TotalLevelUnlocked=10 TruckId1=0 TruckId2=0 TruckId3=0 TruckId4=0",
            Keys("NoAdsDone TotalLevelUnlocked TruckId1 TruckId2 TruckId3 TruckId4"));
        // The last level's lock tab hides once it is unlocked.
        Assert.Equal("10", Ons("activeLevel[9] levelTab[9]"));
    }

    [Fact]
    public void LevelSelection()
    {
        ToUpgrade();
        PlayerPrefs.SetInt("TotalCoins", 321);
        R("click UpgradeScript onButtonClick playBtn", "wait 1.5");
        Assert.Equal("LevelSelection", Scene);
        // On the first visit the store popup shows, level 1 is open and level 2 still carries its
        // lock tab.
        Assert.Equal("1101", Ons("StorePopUp activeLevel[0] levelTab[0] levelTab[1]"));
        Assert.Equal("321", Txt("coin_text"));
        R("click LevelSelectionScript ProcessLevel 2", "click LevelSelectionScript buttoClick level2", "wait 1.2");
        Assert.True(On("levelSelectionUI[2]"));
        // The three info lines for level 2 are joined with "|" to compare them at once.
        Assert.Equal("Level 2|Find the treasure box|Watch your oxygen", string.Join("|", Enumerable.Range(0, 3).Select(i => Txt($"levelInfoText[{i}]"))));
        R("click LevelSelectionScript buttoClick infoTextCloseBtn");
        Assert.Equal("0000", Ons("levelSelectionUI[2] levelInfoText[0] levelInfoText[1] levelInfoText[2]"));
        R("click LevelSelectionScript buttoClick BackBtn", "wait 1.1");
        Assert.Equal("Upgrade", Scene);
        R("click UpgradeScript onButtonClick playBtn", "wait 1.1");
        // The store popup must not reappear on the second visit within the same run.
        Assert.False(On("StorePopUp"));
        R("click LevelSelectionScript buttoClick nextBtn", "wait 1.1");
        Assert.Equal("Loading", Scene);
        // With no level picked, the default choice stores index 1.
        Assert.Equal(1, LevelSelectionScript.levelIndexNo);
    }

    [Fact]
    public void LoadingLoadsChosenLevel()
    {
        ToLevels();
        // Level numbers count from 1 and scene names from 0: level 3 loads level2, level 1 loads
        // level0 in LevelStart, and level 2 reloads level1 in EndOfLevelButtons.
        R("click LevelSelectionScript ProcessLevel 3", "click LevelSelectionScript buttoClick nextBtn", "wait 1.1");
        Assert.Equal("Loading", Scene);
        R("wait 1");
        float fill = C<Image>("fillBar").fillAmount;
        Assert.InRange(fill, 0.3f, 0.9f);
        // The percentage is the fill times 100 cut to a whole number, so a fill of 0.456 must read
        // "45%".
        Assert.Equal((int)(fill * 100) + "%", Txt("loadingPercentage"));
        // The truck icon moves along with the progress, so one second in it sits between x 100 and
        // 370.
        Assert.InRange(O("truck").transform.localPosition.x, 100f, 370f);
        R("wait 3");
        Assert.Equal("level2", Scene);
    }

    [Fact]
    public void LevelStart()
    {
        ToLevels();
        R("click LevelSelectionScript ProcessLevel 1", "click LevelSelectionScript buttoClick nextBtn", "wait 5");
        Assert.Equal("level0", Scene);
        // Entering the level removes the menu banner.
        Assert.Contains("AdMob: banner removed", Log);
        // Flags in order: intro, story, game scene, in-game UI; each click moves one step, ending
        // with all five in-game panels on.
        Assert.Equal("1000", Ons("IntroDuctionOfLuna storybg gameScene ingameUI[0]"));
        R("click IngameUiManager introluna");
        Assert.Equal("0100", Ons("IntroDuctionOfLuna storybg gameScene ingameUI[0]"));
        R("click IngameUiManager story");
        Assert.Equal("00101", Ons("IntroDuctionOfLuna storybg gameScene ingameUI[0] targetBg"));
        R("click IngameUiManager enableIngameUI");
        Assert.Equal("11111", Ons("ingameUI[0] ingameUI[1] ingameUI[2] ingameUI[3] ingameUI[4]"));
        // Before any notification the tray rests in its down state with the arrow mirrored on x.
        Assert.Equal(("Tray", -1f), (C<Animator>("Tray").CurrentState, O("TrayArrowBtn").transform.localScale.x));
        R("wait 1");
        // One second after the in-game UI appears the oxygen bar has dropped from full to 0.9, and
        // the swim button has refilled to about a fifth.
        Assert.Equal(0.9f, Fill, 3);
        Assert.InRange(C<Image>("SwimBtn").fillAmount, 0.18f, 0.22f);
        R("wait 2.5");
        // The black fade is fully clear 3.5 seconds after the start.
        Assert.Equal(0f, C<Image>("blackBg").color.a);
    }

    [Fact]
    public void Swimming()
    {
        Play();
        var p = O("Player").transform;
        float x = p.position.x, z = p.position.z;
        // Each drag is held through the wait; the player must move more than 10 units along x for
        // the first and along z for the second.
        R("drag 200 100", "wait 1");
        Assert.True(p.position.x > x + 10);
        R("drag 100 200", "wait 1");
        Assert.True(p.position.z > z + 10);
        Assert.Equal(1f, Diver.GetFloat("YVal"));
        Assert.True(On("SpeedParticle"));
        // While swimming the diver pitches between 5 and 13 degrees and the camera follows at 9 to
        // 13 units.
        Assert.InRange(O("Diver").transform.localEulerAngles.x, 5f, 13f);
        Assert.InRange(Vector3.Distance(Camera.main.transform.position, p.position), 9f, 13f);
        R("tilt 0.3 -0.75 0", "wait 1");
        // A tilt of the device must turn the player away from a heading of zero.
        Assert.InRange(p.eulerAngles.y, 1f, 359f);
        R("release", "wait 1");
        Assert.False(On("SpeedParticle"));
        Assert.Equal(0f, Diver.GetFloat("YVal"));
        var cam = Camera.main.transform.position;
        // The reflection probe mirrors the camera across y = 0, so its expected spot is the camera
        // with y negated, within one unit.
        Near(new Vector3(cam.x, -cam.y, cam.z), Pos("RealtimeReflection"), 1);
        Assert.True(C<ReflectionProbe>("RealtimeReflection1").Renders > 60);
    }

    [Fact]
    public void SpeedBoostWithReload()
    {
        Play();
        // The first press comes before the button has refilled and gives no boost.
        R("click IngameUiManager increaseSwimSpeed", "wait 5.2");
        Assert.DoesNotContain("SpeedSwim", Diver.Triggers);
        float z = Pos("Player").z;
        R("click IngameUiManager increaseSwimSpeed", "click IngameUiManager increaseSwimSpeed", "wait 1");
        // Of the two quick presses only one must fire SpeedSwim; afterwards the button refills
        // from empty as it does at the level start.
        Assert.Single(Diver.Triggers, "SpeedSwim");
        Assert.True(Pos("Player").z > z + 5);
        Assert.InRange(C<Image>("SwimBtn").fillAmount, 0.18f, 0.22f);
        // A pause during the boost holds.
        R("click IngameUiManager OnButtonClick PauseBtn", "wait 2");
        // Pausing mid-boost freezes time instead of letting the boost reset it.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Oxygen()
    {
        Play();
        R("wait 1.1");
        Assert.Equal(0.9f, Fill, 3);
        // After 36.6 seconds in all the bar has fallen to about a fifth, which shows the
        // low-oxygen warning.
        R("wait 35.5");
        Assert.InRange(Fill, 0.19f, 0.2f);
        Assert.Equal("your oxygen is low, Hurry Up!!", Txt("notificationText"));
        R("enter Player Oxygen");
        // Taking a tank lifts the bar from about 0.2 to 0.4 and raises the score to 600; the
        // pickup is then gone from Find.
        Assert.Equal(0.4f, Fill, 3);
        Assert.Equal("600", Txt("ingameScoreText"));
        Assert.Equal("OxygenSound", SoundManager.instance.Pain.LastOneShot);
        Assert.True(On("OxygenCollectPartical"));
        Assert.Null(GameObject.Find("Oxygen"));
    }

    [Theory, InlineData("IronBall", 0.3f), InlineData("SuddenIronBall", 0.3f), InlineData("Spike", 0.1f), InlineData("Whale", 0.3f),
     InlineData("Rod2", 0.2f), InlineData("Stone1", 0.3f), InlineData("Fountain1", 0.2f), InlineData("IceStack", 0.2f), InlineData("Octopus", 0.2f),
     InlineData("Trediant", 0.2f)]
    public void Hazards(string hazard, float loss)
    {
        Play();
        R("enter Player " + hazard);
        // Right after Play the bar is still full, so each hazard leaves exactly 1 minus its loss;
        // for Spike that is 0.9.
        Assert.Equal(1 - loss, Fill, 3);
        Assert.Equal("showBloodEffect", C<Animator>("bloodEffect").LastTrigger);
        Assert.True(SoundManager.instance.Pain.OneShots > 0);
    }

    [Fact]
    public void FishAttack()
    {
        Play();
        var fish = O("Fish").transform;
        float d = Vector3.Distance(fish.position, Pos("Player"));
        // The bite needs both the enter and the stay event: blood shows, the fish path hides and
        // the fish closes in on the player.
        R("enter Player FishCollider", "stay Player FishCollider");
        Assert.Equal("10", Ons("Blood FishPath"));
        Assert.Equal("FishAttack", Diver.LastTrigger);
        R("wait 2.2");
        Assert.Equal(0.84f, Fill, 3);
        Assert.True(Vector3.Distance(fish.position, Pos("Player")) < d - 5);
        R("exit Player FishCollider", "wait 2");
        // No further loss comes in the two seconds after leaving the fish, and the blood clears
        // while the path returns.
        Assert.Equal(0.84f, Fill, 3);
        Assert.Equal("01", Ons("Blood FishPath"));
        R("enter Player CurrentFishCollider");
        Assert.True(On("Current"));
        // The current collider fires its own trigger between the two fish attacks, and each one
        // plays a pain sound.
        Assert.Equal("FishAttack Current FishAttack", string.Join(" ", Diver.Triggers));
        Assert.Equal(3, SoundManager.instance.Pain.OneShots);
    }

    [Theory, InlineData("Food"), InlineData("MapTresureBox"), InlineData("StarFish"), InlineData("FlashLight"), InlineData("HalfMap"), InlineData("Gun"),
     InlineData("Gold"), InlineData("BigOxygenTank")]
    public void LevelGoalCompletesLevel(string goal)
    {
        Play();
        R("enter Player " + goal);
        // Every goal gives the same 1500 score, opens level 2 and hides the in-game UI behind the
        // completion screen.
        Assert.Equal("1500", Txt("ingameScoreText"));
        Assert.Equal("10", Ons("levelCompleteScript ingameUI[0]"));
        Assert.Equal(2, P("TotalLevelUnlocked"));
        R("wait 8");
        // Coins start at 0 in this run, so after the results screen the total equals the 1500
        // score.
        Assert.Equal(1500, P("TotalCoins"));
        Assert.Equal("1500 1500", Txt("scoreText") + " " + Txt("totalScoreText"));
        Assert.Equal(Vector3.one, O("levelCompleteBtn[2]").transform.localScale);
    }

    [Fact]
    public void FoodAndKey()
    {
        Play();
        R("enter Player Key", "click IngameUiManager OnButtonClick FoodBtnPressed");
        // The key does nothing until the food is placed; the food button first only shows a hint.
        Assert.Equal("First Place The Food", Txt("notificationText"));
        Assert.Equal("00", Ons("levelCompleteScript Food"));
        R("enter Player FoodPlace", "click IngameUiManager OnButtonClick FoodBtnPressed");
        Assert.True(On("Food"));
        var shark = O("Shark").transform;
        float d = Vector3.Distance(shark.position, Pos("Food"));
        R("enter Player FoodToPlace", "wait 1");
        Assert.Equal("Now Collect The Key", Txt("notificationText"));
        Assert.Equal("00", Ons("SharkPath FoodActiveButton"));
        // Placing the food hides the shark path and the food button and draws the shark more than
        // 4 units nearer to the food.
        Assert.True(Vector3.Distance(shark.position, Pos("Food")) < d - 4);
        R("enter Player Key");
        // Only after the food is placed does the key complete the level.
        Assert.Equal("1500", Txt("ingameScoreText"));
        Assert.True(On("levelCompleteScript"));
    }

    [Fact]
    public void Gears()
    {
        Play();
        R("enter Player Gear1");
        Assert.Equal("01", Ons("Gear1 Gear1Objects/levelObj[0]"));
        Assert.True(C<Animator>("Gear1Objects/levelObj[1]").enabled);
        R("enter Player Level5Gear", "wait 4.8");
        // The Level5Gear completion comes between 4.8 and 5.2 seconds after entering.
        Assert.Equal("010", Ons("Level5Gear Level5GearObjects/levelObj[0] levelCompleteScript"));
        R("wait 0.4");
        Assert.True(On("levelCompleteScript"));
        Assert.Equal(2, P("TotalLevelUnlocked"));
    }

    [Fact]
    public void Flashlight()
    {
        Play();
        string lights = "FlashLightOn FlashLightOff FlashLight";
        R("enter Player LightCollect", "wait 10");
        Assert.Equal("700", Txt("ingameScoreText"));
        // Flags in order: on button, off button, light. Ten seconds after the pickup the light is
        // off, the on button ready and the battery at about two thirds.
        Assert.Equal("101", Ons(lights));
        Assert.InRange(C<Image>("LightBtn").fillAmount, 0.65f, 0.69f);
        R("click IngameUiManager FlashLightOnFunc");
        Assert.Equal("010", Ons(lights));
        R("click IngameUiManager FlashLightOffFunc");
        Assert.Equal("101", Ons(lights));
        R("enter Player LightCollect", "wait 0.1");
        // A second pickup adds 200 to the score and refills the battery.
        Assert.Equal(("900", 1f), (Txt("ingameScoreText"), C<Image>("LightBtn").fillAmount));
        R("wait 25");
        Assert.True(On("FlashLight"));
        R("wait 6");
        // The refilled battery lasts between 25.1 and 31.1 seconds of play, after which the light
        // goes out and the button empties.
        Assert.False(On("FlashLight"));
        Assert.Equal(0f, C<Image>("LightBtn").fillAmount);
    }

    [Fact]
    public void TutorialPopups()
    {
        Play();
        R("enter Player TiltPopUp");
        Assert.Equal("10", Ons("TiltPop JoyStickPop"));
        R("wait 8.1");
        // The tilt hint gives way to the joystick hint after about 8 seconds, and both are gone 3
        // seconds later.
        Assert.Equal("01", Ons("TiltPop JoyStickPop"));
        R("wait 3");
        Assert.Equal("00", Ons("TiltPop JoyStickPop"));
        R("enter Player OxeygenPopUp");
        // The oxygen hint slows time to a tenth and swaps the directional light for a spot light
        // until it closes.
        Assert.Equal((0.1f, "110"), (Time.timeScale, Ons("OxyPopUp SpotLight DirectionalLight")));
        R("wait 4.5");
        Assert.Equal((1f, "001"), (Time.timeScale, Ons("OxyPopUp SpotLight DirectionalLight")));
        R("exit Player HelpBooster");
        // Leaving HelpBooster shows help at half speed for under 4.5 seconds.
        Assert.Equal((0.5f, true), (Time.timeScale, On("Help")));
        R("wait 4.5");
        Assert.Equal((1f, false), (Time.timeScale, On("Help")));
        R("exit Player HelpBooster", "click IngameUiManager increaseSwimSpeed");
        // A second pass followed by a swim press leaves help hidden at normal speed.
        Assert.Equal((1f, false), (Time.timeScale, On("Help")));
    }

    [Fact]
    public void Notifications()
    {
        Play();
        R("wait 5.1", "enter NotificationHandler Player");
        // Entering the trigger 5.1 seconds in shows the oxygen tip while the tray stays down.
        Assert.Equal(("Collect the oxygen tanks on the way!", "Tray", -1f), (Txt("notificationText"), C<Animator>("Tray").CurrentState, O("TrayArrowBtn").transform.localScale.x));
        R("wait 1.1");
        // Two notification sounds have played by 1.1 seconds after the trigger.
        Assert.Equal(2, C<AudioSource>("notificationSound").OneShots);
        R("wait 4");
        // Once the message clears, the tray moves up and the arrow flips back to scale 1; each
        // arrow press then toggles the tray.
        Assert.Equal(("", "TrayUpAnim", 1f), (Txt("notificationText"), C<Animator>("Tray").CurrentState, O("TrayArrowBtn").transform.localScale.x));
        R("click IngameUiManager OnButtonClick trayArrowBtnPressed");
        Assert.Equal("Tray", C<Animator>("Tray").CurrentState);
        R("click IngameUiManager OnButtonClick trayArrowBtnPressed");
        Assert.Equal("TrayUpAnim", C<Animator>("Tray").CurrentState);
    }

    [Fact]
    public void Pause()
    {
        Play();
        R("click IngameUiManager OnButtonClick PauseBtn");
        Assert.Equal(IngameUiManager.IngameState.pauseState, IngameUiManager.btnclick);
        R("wait 2");
        Assert.Equal((0f, Vector3.one), (Time.timeScale, O("Pause/resumeBtn").transform.localScale));
        R("click Pause Resume", "wait 1");
        Assert.Equal((1f, false, IngameUiManager.IngameState.ingameState), (Time.timeScale, On("Pause"), IngameUiManager.btnclick));
        R("click IngameUiManager OnButtonClick PauseBtn", "wait 2", "click Pause Retry");
        // Retry reloads level0 at normal speed with the in-game UI off, so the intro runs again;
        // time must not stay frozen from the pause.
        Assert.Equal(("level0", 1f, false), (Scene, Time.timeScale, On("ingameUI[0]")));
        R("click IngameUiManager OnButtonClick PauseBtn", "wait 2", "click Pause Exit");
        // Exit also restores normal time while returning to the menu.
        Assert.Equal(("Menu", 1f), (Scene, Time.timeScale));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void OutOfOxygen(bool revive)
    {
        Play();
        // With a tank taken, the bar runs out within 52.5 seconds: the dead diver replaces the
        // live one, the fail and upgrade popups show and time stops.
        R("enter Player Oxygen", "wait 52.5");
        Assert.Equal(("0110", 0f), (Ons("Diver DeadDiver UpgreadPopUp LevelFailScript"), Time.timeScale));
        if (revive)
        {
            R("click IngameUiManager VideoClick");
            Assert.Contains("Unity Ads: showing rewardedVideo ad", Log);
            // Watching the video revives with a full bar and normal time; three seconds later the
            // upgrade popup has gone and control is back.
            Assert.Equal((1f, 1f, "10"), (Time.timeScale, Fill, Ons("Diver DeadDiver")));
            R("wait 3");
            Assert.Equal("10", Ons("Player UpgreadPopUp"));
            Assert.True(C<PlayerControl>("Player").enabled);
            return;
        }
        R("click IngameUiManager GameOverFunc", "wait 2");
        // Giving up shows the fail text, awards 100 coins and plays an interstitial; UpgredClick
        // then opens the Upgrade scene.
        Assert.Equal(("10", "You are out of Oxygen!!", 100), (Ons("LevelFailScript UpgreadPopUp"), Txt("LevelFailScript/levelFailedText"), P("TotalCoins")));
        Assert.Contains("AdMob: interstitial shown", Log);
        R("click IngameUiManager UpgredClick");
        Assert.Equal("Upgrade", Scene);
    }

    [Theory, InlineData("RetryBtn", "level1"), InlineData("HomeBtn", "Menu"), InlineData("NextBtn", "Upgrade")]
    public void EndOfLevelButtons(string button, string scene)
    {
        Play(2);
        // Level 2 runs in scene level1, so Retry must reload level1.
        R("enter Player Gold", "wait 8", "click IngameUiManager OnButtonClick " + button);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void MermanFight()
    {
        Play();
        var mer = O("MerMan").transform;
        float d = Vector3.Distance(mer.position, Pos("Player"));
        R("click IngameUiManager OnButtonClick StarFishBtnPressed");
        // The thrown starfish is a clone that must leave with a speed above 1.
        Assert.True(C<Rigidbody>("StarFishForAttack(Clone)").velocity.magnitude > 1);
        R("enter MerMan StarFishForAttack(Clone)");
        // The starfish hit hides the merman's path and shows the impact particles on the clone.
        Assert.Equal("01", Ons("MerManPath StarFishForAttack(Clone)/AtBulletPartical"));
        Assert.Equal("FishAttack", Diver.LastTrigger);
        R("wait 1", "click IngameUiManager OnButtonClick GunBtnPressed");
        // The freed merman closes more than 8 units on the player within a second.
        Assert.True(Vector3.Distance(mer.position, Pos("Player")) < d - 8);
        Assert.Equal("BulletSound", SoundManager.instance.Pain.LastOneShot);
        R("enter MerMan BulletAttack(Clone)");
        Assert.NotNull(GameObject.Find("MerMan"));
        R("enter MerMan BulletAttack(Clone)");
        // The first bullet leaves the merman standing; the second removes him and shows the death
        // particles.
        Assert.Null(GameObject.Find("MerMan"));
        Assert.True(On("BulletAttack(Clone)/AfterDeadPartical"));
    }

    [Fact]
    public void Traps()
    {
        Play();
        R("exit Player StonCollider2", "wait 1");
        Assert.InRange(Pos("Stone2").y, 20f, 27f);
        // Leaving StonCollider2 drops Stone2 only; Stone1 stays at 30.
        Assert.Equal(30f, Pos("Stone1").y);
        Assert.Equal("Use Star Fish To Kill Enemy!!", Txt("notificationText"));
        R("exit Player IronBallCollider", "wait 1");
        Assert.InRange(Pos("SuddenIronBall").y, 20f, 27f);
        float y = Pos("Spikes").y;
        R("wait 0.5");
        // The spikes move 0.5 units in 0.5 seconds, which is 1 unit a second.
        Assert.Equal(0.5f, Math.Abs(Pos("Spikes").y - y), 2);
        R("wait 10");
        // Ten seconds later they are still between 0.9 and 3.1, so their travel is bounded.
        Assert.InRange(Pos("Spikes").y, 0.9f, 3.1f);
    }

    [Fact]
    public void TargetPointer()
    {
        Play();
        var ptr = O("PointerScript").transform;
        // The pointer faces Target1 first and, once that target is removed, Target2.
        Near((Pos("Target1") - ptr.position).normalized, ptr.forward);
        R("click PointerScript RemovePos Target1");
        Near((Pos("Target2") - ptr.position).normalized, ptr.forward);
    }

    [Fact]
    public void Effects()
    {
        Load("Upgrade");
        R("wait 0.1");
        Load("Loading");
        R("wait 1");
        // Precision 0 compares angles rounded to whole degrees.
        Assert.Equal(260f, O("LoadingRotate").transform.eulerAngles.z, 0);
        Assert.Equal(60f, O("loadingWheel").transform.eulerAngles.z, 0);
        R("wait 3");
        Assert.Equal("level0", Scene);
        var spin = O("Rotator").transform.rotation;
        R("wait 1");
        // The rotator turns 45 degrees in one second.
        Assert.Equal(45f, Quaternion.Angle(spin, O("Rotator").transform.rotation), 0);
        R("wait 8");
        Assert.NotNull(O("WFX_AutoDestructShuriken"));
        R("wait 1.5");
        // The auto-destruct effect is still present 8 seconds in and gone 1.5 seconds later.
        Assert.Null(O("WFX_AutoDestructShuriken"));
    }

    [Fact]
    public void Sounds()
    {
        var sm = SoundManager.instance;
        // The sources come from SoundManager's public AudioSource fields and are indexed by each
        // sound's enum value.
        var src = typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)).Select(f => (AudioSource)f.GetValue(sm)).ToArray();
        foreach (SoundManager.Sounds s in Enum.GetValues(typeof(SoundManager.Sounds)))
        {
            int i = (int)s;
            sm.PlayOneShot(s);
            bool music = s == SoundManager.Sounds.BG || s == SoundManager.Sounds.INGAMEBG;
            // The two music sounds must be playing; every other sound must appear as a one-shot,
            // and values above 23 share source 23, so index 25 must leave src[25]'s clip name on
            // src[23].
            Assert.True(music ? src[i].isPlaying : src[Math.Min(i, 23)].LastOneShot == src[i].clip.name, s + " plays");
            sm.muteSound(s);
            // Only sounds with values up to 13 and FIREWORK are expected to mute their source.
            Assert.True(src[i].mute == (i <= 13 || s == SoundManager.Sounds.FIREWORK), s + " mutes");
        }
    }

    [Theory, InlineData(0), InlineData(1)]
    public void Ads(int noAds)
    {
        Play();
        Assert.Contains("AdMob: banner shown at the bottom", Log);
        PlayerPrefs.SetInt("NoAdsDone", noAds);
        R("enter Player Gold", "wait 1.2");
        // With NoAdsDone set to 1 the level end must show no video ad, while the banner at level
        // start shows in both cases.
        Assert.Equal(noAds == 0, Log.Contains("Unity Ads: showing video ad"));
    }
}
