/*
 * Checks the start-screen and play-screen buttons that sit around the board: Home with its random
 * interstitial, the sound toggle, rating, the more-games panel, Back and the interstitial
 * lifecycle. Each test drives the game through text commands and asserts on what is printed and
 * which root objects stay active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AroundTests : GameTest
{
    [Fact]
    public void HomeShowsAnInterstitialEightTimesInTenAndReloadsTheStartScreen()
    {
        Run("click Level1", "click 2");
        Random.InitState(0); // Range (0, 10) gives 7
        string printed = Run("tap Home");

        Assert.Contains("ad: interstitial shown", printed);
        Assert.Contains("ad: banner destroyed", printed);
        // Order matters: the start scene reloads first, then the banner is requested at the top,
        // then a fresh interstitial loads.
        Assert.Contains("scene 0 loaded\nad: banner loaded at the Top\nad: interstitial loaded", printed);
        Assert.Equal(new[] { "Main Camera", "GameController", "StartCanvas" }, Shown());
        // The chosen set and level survive the scene reload because they are static fields.
        Assert.Equal("Level1", GameController.mainLevel);
        Assert.Equal(2, GameController.levelNo);

        Run("click Level1", "click 2");
        // A draw of 7 shows the ad and a draw of 8 does not, which matches eight of the ten values
        // 0 to 9.
        Random.InitState(4); // Range (0, 10) gives 8
        Assert.DoesNotContain("interstitial shown", Run("tap Home"));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesAndIsRememberedAcrossRestarts()
    {
        Run("click SoundBtn");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("SoundOff", Find("SoundBtn").GetComponent<Image>().sprite.name);
        // Muting does not stop the click sound from playing; it plays at volume 0.
        Assert.Contains("sound ButtonClick volume 0", Run("click Level1", "click 1", "tap Red"));

        // Restarting keeps PlayerPrefs, because the file is deleted only when the test begins, so
        // the muted state and its sprite return.
        Game.Start();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("SoundOff", Find("SoundBtn").GetComponent<Image>().sprite.name);

        Run("click SoundBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("IsSoundOn"));

        // With no manager set, the accessor makes one, keeps it, and it plays.
        AudioManager made = AudioManager._AudioManager;
        Assert.Same(made, AudioManager._AudioManager);
        Run("wait 0.1");
        Assert.Contains("sound ButtonClick", During(made.BtnClick));
    }

    [Fact]
    public void RateUsOpensThisAppsStorePage()
    {
        Assert.Contains("open http://play.google.com/store/apps/details?id=com.example.game", Run("click RateUs"));
    }

    [Fact]
    public void MoreGamesOpensEachNamedGamesStorePageAndCloses()
    {
        Run("click MoreGame");
        Assert.Contains("MoreGamePanel", Shown());

        string printed = Run(Game.Games.Select(name => "click " + name).ToArray());
        Assert.Equal(8, printed.Split('\n').Where(l => l.StartsWith("open https://play.google.com/store/apps/details?id=")).Distinct().Count());
        // Opening "Chess" prints nothing, so that name leads to no page.
        Assert.Equal("", During(() => Find("GameController").GetComponent<GameController>().OpenGame("Chess")));

        Run("click Close");
        Assert.DoesNotContain("MoreGamePanel", Shown());
    }

    [Fact]
    public void BackButtonQuits()
    {
        Run("click Level1", "click 1");
        Assert.Contains("quit", Run("back"));
        Assert.True(Host.quitting);
    }

    [Fact]
    public void InterstitialIsShownOnlyWhenLoadedAndANewOneFollowsEachClose()
    {
        AdManager ads = Find("GameController").GetComponent<AdManager>();
        // Closing an interstitial destroys it and loads the next one at once, before the log line
        // prints.
        Assert.Equal("ad: interstitial shown\nad: interstitial destroyed\nad: interstitial loaded\nIntertial Ad\n", During(ads.ShowInterstialAd));

        ads.DestroyAd();
        // Once the ad is destroyed nothing is loaded, so asking to show it does nothing.
        Assert.DoesNotContain("shown", During(ads.ShowInterstialAd));
    }
}
