// The rules and branches the jobs rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

/// <summary>
/// Each test sets PlayerPrefs keys before it calls Load or Play. Assertions read state back through
/// the base class helpers, so one case can mix preference, text and panel checks.
/// </summary>
public class Rules : Game
{
    /// <summary>
    /// Index 0 presses the left arrow and index 1 the right arrow. With TruckId1 at 1, the right
    /// truck shows the price 1000 and the second panel. With TruckId1 at 0, it shows Purchased and
    /// the first panel.
    /// </summary>
    [Theory, InlineData(0, 1, "Free", "10"), InlineData(1, 1, "1000", "01"), InlineData(1, 0, "Purchased", "10")]
    public void CharacterLockAndPricePanel(int index, int locked, string price, string panels)
    {
        PlayerPrefs.SetInt("TruckId1", locked);
        Load("Upgrade");
        R("wait 0.1", "click UpgradeScript onButtonClick " + (index == 0 ? "leftArrow" : "rightArrow"));
        Assert.Equal(price, Txt("truckPriceText"));
        Assert.Equal(panels, Ons("upgradeUI[1] upgradeUI[2]"));
    }

    [Fact]
    public void CharacterAffordableAtEqualPrice()
    {
        // Two right-arrow presses reach a truck priced at exactly 2000, so this buy tests the
        // equal-price case. The coins drop from 2000 to 0, TruckId2 becomes 0 and TruckID selects
        // truck 2.
        PlayerPrefs.SetInt("TotalCoins", 2000);
        Load("Upgrade");
        R("wait 0.1", "click UpgradeScript onButtonClick rightArrow", "click UpgradeScript onButtonClick rightArrow", "click UpgradeScript onButtonClick buyBtn");
        Assert.Equal("Purchase Successful!", Txt("NEC"));
        Assert.Equal("TotalCoins=0 TruckId2=0 TruckID=2", Keys("TotalCoins TruckId2 TruckID"));
    }

    // levelScore is 500: up to 166 one star, up to 333 two, then three up to 500, none above.
    [Theory, InlineData(166, "100"), InlineData(167, "110"), InlineData(333, "111"), InlineData(500, "111"), InlineData(501, "000")]
    public void StarThresholds(int score, string stars)
    {
        Play();
        // The score is stored 1000 below the case's value, and the case expects the Gold contact
        // to add that 1000 back. For example, 167 is stored as -833 and should give two stars.
        IngameUiManager.instance.ingameScore = score - 1000;
        R("enter Player Gold", "wait 5");
        Assert.Equal(stars, Ons("stars[0] stars[1] stars[2]"));
    }

    [Theory, InlineData(-1, true), InlineData(0, false), InlineData(1, true)]
    public void StorePopupOnAlternateVisits(int pageCount, bool shown)
    {
        // A pageCount of -1 leaves PageCount unset. After the visit the stored count is pageCount
        // + 1, and the popup shows only when that count is even: 0 and 2 show it, 1 does not.
        if (pageCount >= 0) PlayerPrefs.SetInt("PageCount", pageCount);
        Load("LevelSelection");
        R("wait 0.1");
        Assert.Equal(shown, On("StorePopUp"));
        Assert.Equal(pageCount + 1, P("PageCount"));
    }

    [Theory, InlineData(0), InlineData(3), InlineData(10)]
    public void LevelUnlockCounts(int unlocked)
    {
        // A count of 0 leaves TotalLevelUnlocked unset, and that case expects all ten levels
        // closed.
        if (unlocked > 0) PlayerPrefs.SetInt("TotalLevelUnlocked", unlocked);
        Load("LevelSelection");
        R("wait 0.1");
        // For example, 3 gives the pattern 1110000000.
        string open = new string('1', unlocked) + new string('0', 10 - unlocked);
        Assert.Equal(open, Ons(string.Join(" ", Enumerable.Range(0, 10).Select(i => $"activeLevel[{i}]"))));
        // Each levelTab flag is inverted before the comparison, so a tab must be off exactly where
        // its level is active.
        Assert.Equal(open, string.Concat(Ons(string.Join(" ", Enumerable.Range(0, 10).Select(i => $"levelTab[{i}]"))).Select(c => c == '1' ? '0' : '1')));
    }

    [Fact]
    public void FirstRunDefaultsKeptOnLaterRuns()
    {
        Load("Menu");
        // These three clicks move Quality, Control and Music away from their first-run values.
        R("wait 0.1", "click MenuUi CheckHighQuality", "click MenuUi CheckTilt", "click MenuUi SwitchMusicControl");
        PlayerPrefs.SetInt("TotalLevelUnlocked", 4);
        // The preferences are copied, the host is reset and the copies are written back, so the
        // next boot acts as a restart with saved values.
        var saved = Host.Prefs.ToList();
        Host.Reset();
        saved.ForEach(kv => PlayerPrefs.SetInt(kv.Key, kv.Value));
        Boot();
        R("wait 1", "click SplashScript StartGame false", "wait 0.1");
        Assert.Equal("Quality=2 Control=1 Music=0 TotalLevelUnlocked=4", Keys("Quality Control Music TotalLevelUnlocked"));
        Assert.Equal("high_ON tilt_ON music_OFF", Sprites("HighBtn TiltBtn MusicBtn"));
        // With music off, the main camera's AudioListener is expected to be disabled.
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
    }

    // An Enemy-tagged contact hurts every 0.5 s until it ends; a named hazard hurts once; MerManSwim tagged Enemy does both.
    [Theory, InlineData("FishCollider", 0.82f), InlineData("IronBall", 0.6f), InlineData("MerManSwim", 0.62f)]
    public void EnemyContactVersusNamedHazard(string other, float fill)
    {
        Play();
        if (other == "MerManSwim")
        {
            // Only the MerManSwim case builds its object here, tagged Enemy and carrying a
            // FishScript with a path object.
            var g = new GameObject(other, typeof(BoxCollider)) { tag = "Enemy" };
            g.AddComponent<FishScript>().wayPointMainObj = new GameObject("MerManSwimPath");
        }
        R("enter Player " + other, "wait 2.9");
        // The fill is compared to three decimal places.
        Assert.Equal(fill, Fill, 3);
    }

    [Theory, InlineData("0", 0), InlineData("1", 1)]
    public void UnlockModeOfRateUs(string unlockMode, int locked)
    {
        Load("Upgrade");
        // The id is set after Load and before the clicks that read it. Id "0" leaves TruckId1 at 0
        // after rating, and id "1" leaves it at 1.
        ReadXML.rateme_id = unlockMode;
        R("wait 0.1", "click RewardsBtn Click", "click SharePopUpAnimation onBtnClick rate Us");
        Assert.Equal(locked, P("TruckId1"));
    }

    // Offline the local file's values are handed on as the server's are, but no image is loaded.
    [Theory, InlineData(true, "server", "10", "Like the dive? Rate us! (promo server)"), InlineData(false, "local", "00", "Like the dive? Rate us! (local promo file)")]
    public void PromoServerVersusLocalFallback(bool server, string source, string popups, string rateText)
    {
        if (server) Server();
        R("wait 1");
        Assert.Contains("Loading Successful from " + source, Log);
        // Only the server load leaves CrossPopUp showing, and neither source leaves LoadingPopUp
        // showing.
        Assert.Equal(popups, Ons("CrossPopUp LoadingPopUp"));
        R("click SplashScript StartGame false", "wait 1", "click MenuUi buttoClick TapToContinue", "wait 1.5");
        Assert.Equal(rateText, Txt("rateme_text"));
        R("click UpgradeScript onButtonClick downloadOtherGame", "click RewardsBtn Click", "click SharePopUpAnimation onBtnClick rate Us");
        Assert.Contains("OpenURL: https://www.studio-promo.example/games/2", Log);
        // In both modes TruckId1 stays 0 after rating, and a downloaded image exists only when the
        // server was used.
        Assert.Equal((0, server), (P("TruckId1"), ReadXML.imgdownloadnow != null));
    }

    [Fact]
    public void PromoServerErrorFallsBackToLocal()
    {
        // The base location points at a missing file path, so the promo request fails and the
        // local file has to supply the values.
        System.Environment.SetEnvironmentVariable("UNITY_WWW_BASE", "file:///no-promo-server");
        R("wait 1");
        Assert.Contains("Loading Successful from local", Log);
        Assert.Equal(("00", "Like the dive? Rate us! (local promo file)"), (Ons("CrossPopUp LoadingPopUp"), ReadXML.rateme_text));
    }

    [Fact]
    public void ReplayKeepsLaterLevelsUnlocked()
    {
        Play();
        // The count is set after Play, so finishing with Gold must keep it at 5 instead of
        // changing it.
        PlayerPrefs.SetInt("TotalLevelUnlocked", 5);
        R("enter Player Gold");
        Assert.Equal(5, P("TotalLevelUnlocked"));
    }

    // A hit starts a 3 s chase that ends with the hits reset; later hits count from one again.
    [Fact]
    public void MermanHitsCountAgainAfterChaseEnds()
    {
        Play();
        // The 3.5 s wait outlasts the 3 s chase, so the hit count has been reset before the gun
        // hits start.
        R("click IngameUiManager OnButtonClick StarFishBtnPressed", "enter MerMan StarFishForAttack(Clone)", "wait 3.5");
        // The MerMan must still exist before each of the three bullet hits and be gone only after
        // the third.
        for (int i = 0; i < 3; i++)
        {
            Assert.NotNull(GameObject.Find("MerMan"));
            R("click IngameUiManager OnButtonClick GunBtnPressed", "enter MerMan BulletAttack(Clone)", "wait 0.5");
        }
        Assert.Null(GameObject.Find("MerMan"));
    }

    [Fact]
    public void PauseFreezesTime()
    {
        Play();
        R("click IngameUiManager OnButtonClick PauseBtn", "wait 0.5", "click Pause Resume", "wait 1");
        R("click IngameUiManager OnButtonClick PauseBtn", "wait 2", "click Pause Resume", "wait 1");
        // Both pause cycles, whatever their length, must restore the time scale to 1 and close the
        // Pause panel.
        Assert.Equal((1f, false), (Time.timeScale, On("Pause")));
        R("click IngameUiManager OnButtonClick PauseBtn", "drag 100 200", "wait 2");
        var z = Pos("Player").z;
        // While paused, neither the fill nor the player's z position may change, even after a drag
        // and 10 s.
        R("wait 10");
        Assert.Equal(0.9f, Fill, 3);
        Assert.Equal(z, Pos("Player").z);
        // After resuming for 5.5 s, the fill falls from 0.9 to 0.7 and the player moves more than
        // 10 units along z.
        R("click Pause Resume", "wait 5.5");
        Assert.Equal(0.7f, Fill, 3);
        Assert.True(Pos("Player").z > z + 10);
    }
}
