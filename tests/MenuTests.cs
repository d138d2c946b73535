/*
 * Exercises the menu flow: the bundle download screen, the intro, the main menu with its ad, the
 * shop, the end screen and the ad scripts. Most tests build a scene, drive it with frames, timed
 * runs and taps, then check active flags, text, saved PlayerPrefs values and the engine log.
 * PlayerPrefs carry state from one step to the next, such as cash and the ride chosen in the shop,
 * so values set before a build shape what that scene shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void DownloadFillsTheBarKeepsTheScreenAwakeAndOpensTheLevel()
    {
        Engine.Build(Scenes.First);
        var bar = Find<Slider>("loadingBar");
        var status = Find<Text>("status");
        var seen = new List<float>();
        // Stops as soon as the level changes, so only the frames spent on the first scene are
        // recorded, capped at 20.
        for (int i = 0; i < 20 && Application.loadedLevelName == Scenes.First; i++)
        {
            Engine.Frame();
            seen.Add(bar.value);
        }
        // Five samples in quarter steps, so the bar reaches 1 on the fifth frame and the level
        // changes right after.
        Assert.Equal(new[] { 0, 0.25f, 0.5f, 0.75f, 1 }, seen);
        Assert.Equal("Loading: 100%", status.text);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("intro", Application.loadedLevelName);
    }

    [Fact]
    public void DownloadOfAMissingFileShowsTheErrorAndNeverOpensTheLevel()
    {
        Engine.Build(Scenes.First);
        // Pointing the loader at a file that does not exist forces the failure path before it has
        // run.
        Find<LoadAssetBundle>("LoadAssetBundle").bundleURL = "file:///nowhere/bundle.unity3d";
        Engine.Run(1);
        Assert.Equal(Scenes.First, Application.loadedLevelName);
        Assert.StartsWith("Download failed: ", Find<Text>("status").text);
    }

    [Fact]
    public void IntroOpensOneOfTheThreeMenus()
    {
        Engine.Build("intro");
        Engine.Frame();
        Assert.Contains(Application.loadedLevelName, new[] { "menu1", "menu2", "menu3" });
    }

    [Fact]
    public void MenuShowsTheAdAndRoutesTapsByTag()
    {
        Engine.Build("menu2");
        var menu = Find<menu>("menu");
        // The ad is still hidden at 0.4 s and shown by 0.6 s, so it opens somewhere in between.
        Engine.Run(0.4f);
        Assert.False(menu.propaganda.activeSelf);
        Engine.Run(0.2f);
        Assert.True(menu.propaganda.activeSelf);
        Tap(4);
        Assert.False(menu.propaganda.activeSelf);

        // The ad is reopened by hand so the next tap can be checked for hiding it again.
        menu.propaganda.SetActive(true);
        Tap(2);
        Assert.Contains("OpenURL market://details?id=com.norlador.rally.racing", Engine.Log);
        // Tap 2 leaves the ad up for at least 0.9 s and hides it by 1.1 s.
        Engine.Run(0.9f);
        Assert.True(menu.propaganda.activeSelf);
        Engine.Run(0.2f);
        Assert.False(menu.propaganda.activeSelf);

        // Tap 9 is expected to hit no button, so no new log entries may appear in the following
        // 2.1 s.
        var before = Engine.Log.Count;
        Tap(9);
        Engine.Run(2.1f);
        Assert.Equal(before, Engine.Log.Count);

        Tap(0);
        Assert.True(GameObject.Find("fade(Clone)"));
        Opens("menuEscolha", 2);
    }

    /// <summary>The shop, started with this much saved cash.</summary>
    static escolha Shop(int cash)
    {
        PlayerPrefs.SetInt("cash", cash);
        Engine.Build("escolha");
        Engine.Frame();
        return Find<escolha>("escolha");
    }

    [Fact]
    public void ShopShowsTheSavedCashAndComprarBuysMoto2()
    {
        var shop = Shop(250);
        Assert.Equal("$ 250", shop.cash.text);
        shop.next();
        shop.comprar();
        // 250 minus 50 left over means the second bike costs 200.
        Assert.Equal(50, PlayerPrefs.GetInt("cash"));
        Assert.Equal("$ 50", shop.cash.text);
        Assert.False(shop.botaoBuy.activeSelf);
        Assert.True(shop.botaoPlay.activeSelf);
    }

    [Fact]
    public void ShopSlotsShowTheirBikeAndButtonsAndCarregarFaseLoadsTheRide()
    {
        var shop = Shop(399);
        shop.next();
        Assert.True(shop.carro2.activeSelf && shop.botaoBuy.activeSelf && shop.backBt.activeSelf);
        Assert.False(shop.carro1.activeSelf || shop.botaoPlay.activeSelf);
        shop.next();
        Assert.True(shop.carro3.activeSelf && shop.botaoBuy3.activeSelf);
        shop.comprar3();
        // With 399 the third bike is not bought: cash is unchanged and its buy button stays up, so
        // it costs more than 399.
        Assert.Equal(399, PlayerPrefs.GetInt("cash"));
        Assert.True(shop.botaoBuy3.activeSelf);
        Assert.False(shop.botaoPlay.activeSelf);
        shop.next();
        shop.next();
        // Four calls to next from slot 1 end on index 4, which shows only the fourth bike and the
        // coming-soon sign, with no buy, play or next button.
        Assert.Equal(4, shop.indice);
        Assert.True(shop.carro4.activeSelf && shop.comingsoon.activeSelf);
        Assert.False(shop.botaoPlay.activeSelf || shop.botaoBuy.activeSelf || shop.botaoBuy3.activeSelf || shop.nextBt.activeSelf);
        for (int i = 0; i < 4; i++) shop.back();
        Assert.True(shop.carro1.activeSelf && shop.botaoPlay.activeSelf);
        Assert.False(shop.backBt.activeSelf || shop.carro4.activeSelf);

        shop.carregarFase("fase3_longe");
        Assert.True(shop.loading.activeSelf);
        // Loading a ride saves the bike of the current slot, which is 1 after stepping back four
        // times.
        Assert.Equal(1, PlayerPrefs.GetInt("moto"));
        Engine.Frame();
        Assert.Equal("fase3_longe", Application.loadedLevelName);
    }

    [Fact]
    public void RetryOnTheEndScreenLoadsTheRideChosenInTheShop()
    {
        // The ride chosen here must survive building the end screen, so that retry on it can load
        // the same scene.
        Shop(0).carregarFase("fase1_pertoo");
        Engine.Frame();
        Engine.Build("final");
        Tap(0);
        Engine.Run(1);
        Assert.Equal("fase1_pertoo", Application.loadedLevelName);
    }

    [Fact]
    public void EndScreenTapOnNothingLoadsNothing()
    {
        // A level and a view are saved so that the end screen has a ride to retry if a button were
        // hit.
        PlayerPrefs.SetInt("fase", 2);
        PlayerPrefs.SetString("view", "perto");
        Engine.Build("final");
        Tap(9);
        Engine.Run(1);
        Assert.Equal("final", Application.loadedLevelName);
        Assert.DoesNotContain("telaLoading animates", Engine.Log);
    }

    [Fact]
    public void EndScreenClearsTheCrashAndItsMenuButtonOpensTheShop()
    {
        PlayerPrefs.SetString("bateu", "true");
        Engine.Build("final");
        Tap(2);
        // The end screen resets the crash flag as the tap is handled.
        Assert.Equal("false", PlayerPrefs.GetString("bateu"));
        Assert.Contains("telaLoading animates", Engine.Log);
        Opens("escolha", 0.9f);
    }

    [Fact]
    public void AdComesOnEveryOtherStart()
    {
        var shown = new List<bool>();
        // Four separate starts of the same scene, so the alternation has to carry over between
        // builds.
        for (int i = 0; i < 4; i++)
        {
            Scene(() => Scenes.Script<controleAds>("controleAds").ads = Engine.Prefab("ads"));
            Engine.Frame();
            shown.Add(GameObject.Find("ads(Clone)"));
        }
        Assert.Equal(new[] { false, true, false, true }, shown);
    }

    [Theory]
    [InlineData(typeof(propagandaMenor), 4f, "market://details?id=com.elrevel.terryfire.beatup.shooting")]
    [InlineData(typeof(propagandaMenor2), 4.2f, "market://details?id=com.elrevel.CScounter.Shooting")]
    public void AdCarouselTakesTenTurnsEndingOnProp2(System.Type carousel, float turn, string url)
    {
        // AddComponent is generic, so reflection makes it for the carousel type given by each
        // case.
        dynamic ad = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(carousel).Invoke(Scenes.New("ad"), null);
        ad.prop1 = Scenes.New("prop1", active: false);
        ad.prop2 = Scenes.New("prop2");
        // Half a turn in, so each check falls in the middle of a turn and not on a switch.
        Engine.Run(turn / 2);
        for (int i = 0; i < 12; i++)
        {
            // prop1 shows on even turns up to turn 8; from turn 10 on only prop2 stays, so the
            // carousel halts after ten turns.
            Assert.Equal(i % 2 == 0 && i < 10, ad.prop1.activeSelf);
            Assert.Equal(i % 2 == 1 || i >= 10, ad.prop2.activeSelf);
            Engine.Run(turn);
        }
        ad.baixarGame();
        Assert.Contains("OpenURL " + url, Engine.Log);
    }
}
