/*
 * Covers the scenery scripts of a ride: road pieces that spawn the next piece and then go, section
 * triggers, oncoming traffic, the ball, the tuk-tuk finale, the finish line, elephants, timed
 * objects and a scrolling texture. Most tests build a bare object with one script, make it a
 * trigger, wire its fields to new objects or prefabs, then bring the bike in with Bike or Pass to
 * set it off. Results are read from positions, active flags, PlayerPrefs and the engine log, and
 * Lasts checks how long something stays before it goes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : Game
{
    [Fact]
    public void RoadPieceSpawnsTheNextAtPosGerAndGoesTenSecondsLater()
    {
        Engine.Build("fase1_longe");
        Bike();
        Engine.Frame();
        // The next piece appears at the spawn point's z of 100.
        Assert.Equal(100, GameObject.Find("estrada2(Clone)").transform.position.z);
        Lasts(() => GameObject.Find("estrada"), 10);
    }

    [Fact]
    public void FinalRoadPieceSpawnsOneOfItsThreePiecesAndGoesSixSecondsLater()
    {
        var road = Scenes.Script<geraCenarioFinal>("estrada");
        Scenes.Trigger(road.gameObject);
        road.terreno2 = Engine.Prefab("t2");
        road.terreno3 = Engine.Prefab("t3");
        road.terreno4 = Engine.Prefab("t4");
        road.posGer = Scenes.New("posGer", z: 100);
        Engine.Frame();
        Bike();
        Engine.Frame();
        var spawned = new[] { "t2(Clone)", "t3(Clone)", "t4(Clone)" }.Where(n => GameObject.Find(n)).ToList();
        Assert.Single(spawned);
        // Only one of the three candidate pieces is spawned, and at the spawn point.
        Assert.Equal(100, GameObject.Find(spawned[0]).transform.position.z);
        Lasts(() => road.gameObject, 6);
    }

    [Fact]
    public void LigarCenarioMovesTheSectionOnTheFirstPassAndReArmsOnTheSecond()
    {
        var trigger = Scenes.New("ligarCenario").AddComponent<ligarCenario>();
        Scenes.Trigger(trigger.gameObject);
        trigger.posGera = Scenes.New("posGera", z: 50);
        trigger.novoCenario = Scenes.New("novoCenario", z: -50, active: false);
        var bike = Bike();
        Engine.Frame();
        Assert.True(trigger.novoCenario.activeSelf);
        Assert.Equal(50, trigger.novoCenario.transform.position.z);
        // The section is moved back by hand so that the second pass can be seen to leave it where
        // it is.
        trigger.novoCenario.transform.position = new Vector3(0, 0, -50);
        Pass(bike);
        Assert.Equal(-50, trigger.novoCenario.transform.position.z);
        Pass(bike);
        // A third pass moves it to 50 again, so passes alternate between moving the section and
        // re-arming the trigger.
        Assert.Equal(50, trigger.novoCenario.transform.position.z);
    }

    [Fact]
    public void OncomingTrafficFallsByPointTwoEachPhysicsStep()
    {
        var car = Scenes.New("carro", z: 10).AddComponent<movimentoPlayer2>();
        Engine.Run(0.1f);
        // Five physics steps at 0.2 each take z from 10 to 9.
        Assert.Equal(9, car.transform.position.z, 3);
    }

    [Fact]
    public void BallIsPushedAlongTheAxes()
    {
        var ball = Scenes.New("bola");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<controlBola>().speed = 10;
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -1;
        Engine.Run(0.1f);
        // Positive horizontal input pushes along +x and negative vertical input along -z.
        Assert.True(ball.rigidbody.velocity.x > 0 && ball.rigidbody.velocity.z < 0);
        Assert.True(ball.transform.position.x > 0 && ball.transform.position.z < 0);
    }

    /// <summary>The tuk-tuk's finale, as a scene of its own.</summary>
    static void TukTuk()
    {
        var end = Scenes.Script<final_tuktuk>("final_tuktuk");
        Scenes.Trigger(end.gameObject);
        // Arguments come in pairs of field name and value, each pair filling one field of the
        // finale script.
        Scenes.Set(end, "explosaoBranca", Scenes.New("explosaoBranca", active: false), "fade", Scenes.New("fade", active: false),
            "carroOriginal", Scenes.New("carroOriginal"), "carro2", Scenes.New("carro2", active: false),
            "camera2", Scenes.New("camera2", active: false), "gameOver_UI", Scenes.New("gameOver_UI", active: false),
            "loading", Scenes.New("loading", active: false), "count_UI", Scenes.New("count").AddComponent<Text>(),
            "sceneloader", Scenes.Script<SceneLoader>("sceneLoader"), "explosaoSound", Scenes.Clip("explosao"),
            "scoreSound", Scenes.Clip("score"), "select", Scenes.Clip("select"));
    }

    [Fact]
    public void TukTukFinalePaysThePassengersAndPlaysTheCrashOnce()
    {
        PlayerPrefs.SetInt("cash", 10);
        PlayerPrefs.SetInt("passageiros", 3);
        Scene(TukTuk);
        var end = Find<final_tuktuk>("final_tuktuk");
        var bike = Bike(20);
        Engine.Frame();
        // 10 saved cash plus one for each of the three passengers.
        Assert.Equal(13, PlayerPrefs.GetInt("cash"));
        // Moving the bike to the origin sets off the next stage of the finale, which lights the
        // white explosion.
        bike.transform.position = default;
        Engine.Frame();
        Assert.True(end.explosaoBranca.activeSelf);
        Engine.Run(1.1f);
        Assert.True(end.fade.activeSelf && end.carro2.activeSelf && end.camera2.activeSelf);
        Assert.False(end.carroOriginal.activeSelf || end.explosaoBranca.activeSelf);
        Pass(bike);
        // Three seconds later the end panel shows the passenger count 3, after four score sounds
        // and a single explosion sound.
        Engine.Run(3);
        Assert.True(end.gameOver_UI.activeSelf);
        Assert.Equal("3", end.count_UI.text);
        Assert.Equal(4, Count("final_tuktuk plays once score"));
        Assert.Equal(1, Count("final_tuktuk plays once explosao"));
    }

    [Theory]
    [InlineData(true, "fase2_perto")]
    [InlineData(false, "escolha")]
    public void TukTukFinaleButtonsLoadTheirScene(bool again, string scene)
    {
        Scene(TukTuk);
        var end = Find<final_tuktuk>("final_tuktuk");
        if (again) end.jogarDenovo();
        else end.irMenu();
        // Three frames pass before the new scene is checked as loaded.
        Engine.Frame();
        Engine.Frame();
        Engine.Frame();
        Assert.True(end.loading.activeSelf);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void FinishLineSwapsTheCameras()
    {
        var finish = Scenes.Script<fimGame>("fimGame");
        Scenes.Trigger(finish.gameObject);
        finish.cameraC = Scenes.New("cameraC");
        finish.cameraC.AddComponent<AudioSource>().clip = Scenes.Clip("musica");
        finish.camera2 = Scenes.New("camera2");
        var bike = Bike(20);
        Engine.Frame();
        // camera2 starts active and is switched off by the first frame.
        Assert.False(finish.camera2.active);
        bike.transform.position = default;
        Engine.Frame();
        Assert.False(finish.cameraC.active);
        Assert.True(finish.camera2.active);
        Assert.Contains("cameraC stops musica", Engine.Log);
    }

    [Fact]
    public void ElephantsComeAtPos1AndPos2ForSevenSeconds()
    {
        var herd = Scenes.Script<elephante>("elephante");
        Scenes.Trigger(herd.gameObject);
        herd.pos1 = Scenes.New("pos1", z: 5);
        herd.pos2 = Scenes.New("pos2", z: 8);
        herd.elefante = Engine.Prefab("elefante");
        Bike();
        Engine.Frame();
        var first = GameObject.Find("elefante(Clone)");
        // Both clones share one name, so the first is hidden for a moment to let Find return the
        // second.
        first.SetActive(false);
        var second = GameObject.Find("elefante(Clone)");
        first.SetActive(true);
        Assert.Equal(new[] { 5f, 8f }, new[] { first.transform.position.z, second.transform.position.z });
        // Both elephants stay for seven seconds and are then gone.
        Lasts(() => first && second, 7);
        Assert.False(first || second);
    }

    [Fact]
    public void ObjectsShowForSevenSeconds()
    {
        var show = Scenes.New("ligar_objetos").AddComponent<ligar_objetos>();
        Scenes.Trigger(show.gameObject);
        show.obj1 = Scenes.New("obj1", active: false);
        show.obj2 = Scenes.New("obj2", active: false);
        Bike();
        Engine.Frame();
        Assert.True(show.obj1.activeSelf && show.obj2.activeSelf);
        Lasts(() => show.obj1.activeSelf && show.obj2.activeSelf, 7);
        Assert.False(show.obj1.activeSelf || show.obj2.activeSelf);
    }

    [Fact]
    public void DesligarObjetoHidesItsObjectTwoSecondsAfterStart()
    {
        var hidden = Scenes.New("desligarObjeto");
        hidden.AddComponent<desligarObjeto>();
        Lasts(() => hidden.activeSelf, 2);
    }

    [Fact]
    public void TextureScrollsWithTimeOnY()
    {
        var road = Scenes.New("offset");
        var renderer = road.AddComponent<Renderer>();
        road.AddComponent<offset>().velocidade = 0.5f;
        Engine.Run(1);
        // The y offset equals elapsed time times the speed, so 0.5 per second.
        Assert.Equal(Time.time * 0.5f, renderer.material.GetTextureOffset("_MainTex").y);
    }
}
