/*
 * Drives the ride scenes: spawning the saved bike, the camera that follows it, steering by tilt,
 * the pedals, passengers, obstacles, the race clock with its checkpoint, and the pause menu. The
 * Ride helper saves the bike number, builds the scene, removes the obstacle unless asked for and
 * runs briefly so the bike exists before the test finds it. The tests then move time forward and
 * read back positions, velocities, the speed field, PlayerPrefs values and entries in the engine
 * log. PlayerPrefs is shared by the scripts, so setting "bateu" or "tempo_corrida" from the test
 * steers the crash and the clock directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RideTests : Game
{
    /// <summary>A ride scene with this bike spawned and started; the obstacle at z 40 is taken away unless asked for.</summary>
    static GameObject Ride(string scene, int moto, string bike, bool obstacle = false)
    {
        PlayerPrefs.SetInt("moto", moto);
        Engine.Build(scene);
        // Left active, this obstacle would end most rides early by flagging a crash.
        GameObject.Find("obstaculo").SetActive(obstacle);
        // A short run lets the camera spawn the bike before it is looked up by name.
        Engine.Run(0.04f);
        return GameObject.Find(bike);
    }

    /// <summary>
    /// Builds every digit field name, c0 to c9, d0 to d9 and u0 to u9, reads each public field of
    /// the HUD by reflection and joins the names whose renderer is on; "c0 d6 u9" reads as 069.
    /// </summary>
    static string Lit(hudTempo hud) => string.Join(" ", "cdu".SelectMany(column => Enumerable.Range(0, 10).Select(i => column + "" + i))
        .Where(digit => ((GameObject)typeof(hudTempo).GetField(digit).GetValue(hud)).renderer.enabled));

    [Fact]
    public void CameraSpawnsTheSavedBikeFollowsItAndRunsTheWreck()
    {
        var bike = Ride("fase1_longe", 2, "jogador 2(Clone)");
        var camera = GameObject.Find("Main Camera");
        Engine.Run(0.5f);
        // The camera keeps the bike's x and sits 5 units behind it on z, within half a unit.
        Assert.Equal(bike.transform.position.x, camera.transform.position.x, 0.5f);
        Assert.Equal(bike.transform.position.z - 5, camera.transform.position.z, 0.5f);
        PlayerPrefs.SetString("bateu", "true");
        Engine.Frame();
        Assert.False(GameObject.Find("TukTuk"));
        Assert.True(GameObject.Find("carroQuebrado(Clone)"));
        // The ad appears between 1.9 and 2.1 s after the crash, and the end screen is loaded a
        // second later.
        Engine.Run(1.9f);
        Assert.False(GameObject.Find("ads(Clone)"));
        Engine.Run(0.2f);
        Assert.True(GameObject.Find("ads(Clone)"));
        Engine.Run(1);
        Assert.Equal("final", Application.loadedLevelName);
    }

    [Fact]
    public void FirstPersonCameraSetsTheHarleyBackAndHidesCoupePOnTheCrash()
    {
        var bike = Ride("fase2_fps", 6, "jogador6_fps(Clone)");
        Engine.Run(0.5f);
        // The first-person camera sits 5.21 units behind the bike on z, a tighter check than the
        // third-person one.
        Assert.Equal(bike.transform.position.z - 5.21f, GameObject.Find("Main Camera").transform.position.z, 3);
        PlayerPrefs.SetString("bateu", "true");
        Engine.Frame();
        Assert.False(GameObject.Find("CoupeP"));
        Assert.True(GameObject.Find("carroQuebrado(Clone)"));
    }

    [Fact]
    public void MenuCameraFollowsCarroAtPosicao()
    {
        var follow = Scenes.New("camera").AddComponent<cameraMenu>();
        follow.carro = Scenes.New("carro", z: 3);
        follow.posicao = new Vector3(0, 1, -4);
        Engine.Frame();
        // z is the car's 3 plus the offset's -4, giving -1.
        Assert.Equal(new Vector3(0, 1, -1), follow.transform.position);
    }

    [Fact]
    public void RidingMovesForwardAndTheTiltTurnsAndPushesTheBike()
    {
        var bike = Ride("fase1_longe", 1, "jogador(Clone)");
        var z = bike.transform.position.z;
        Engine.Frame();
        // With the speed field at its starting 0.5, one frame moves the bike 0.5 forward on z.
        Assert.Equal(z + 0.5f, bike.transform.position.z, 3);
        // Negative x tilt steers left; going back to zero tilt plays the matching return animation
        // as the latest log entry.
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Engine.Run(0.1f);
        Assert.Contains("carcaca animates so_esquerda", Engine.Log);
        Assert.True(bike.rigidbody.velocity.x < 0);
        Input.acceleration = default;
        Engine.Frame();
        Assert.Equal("carcaca animates voltar_esquerda", Engine.Log.Last());
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Engine.Run(0.5f);
        Assert.Contains("carcaca animates so_direita", Engine.Log);
        Assert.True(bike.rigidbody.velocity.x > 0);
        Input.acceleration = default;
        Engine.Frame();
        Assert.Equal("carcaca animates voltar_direita", Engine.Log.Last());
    }

    [Fact]
    public void FirstPersonRidingMovesEachPhysicsStepAndTheTiltPushesTheBike()
    {
        var bike = Ride("fase3_fps", 1, "jogador_fps(Clone)");
        var z = bike.transform.position.z;
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Engine.Run(0.1f);
        // 0.1 s gives five physics steps at 0.5 each, so this bike moves per physics step and not
        // per frame.
        Assert.Equal(z + 5 * 0.5f, bike.transform.position.z, 3);
        Assert.True(bike.rigidbody.velocity.x > 0 && bike.transform.position.x > 0);
    }

    [Theory]
    [InlineData("fase2_perto", "jogador(Clone)", 0.3f)]
    [InlineData("fase2_fps", "jogador_fps(Clone)", 0.2f)]
    public void AcceleratorRaisesTheSpeedAndTheBrakeLowersItToItsFloor(string scene, string name, float floor)
    {
        var bike = Ride(scene, 1, name);
        // The scene holds either ride script; the cast to object lets ?? pick between two
        // unrelated types, and dynamic reads the speed field on whichever is found.
        dynamic ride = (object)bike.GetComponent<movimentoPlayer>() ?? bike.GetComponent<movimentoFP>();
        var pedals = Find<controlePedais>("pedais");
        ride.deslocamento = 0.9f;
        pedals.acelerar();
        Engine.Run(3);
        // One coroutine at a time: 0.004 each tenth of a second, and no more than one step past the top.
        Assert.InRange((float)ride.deslocamento, 1, 1.005f);
        var top = (float)ride.deslocamento;
        var log = Engine.Log.Count;
        pedals.soltar();
        Engine.Run(1);
        // A second after letting go, the speed has dropped by between 0.015 and 0.025.
        Assert.InRange((float)ride.deslocamento, top - 0.025f, top - 0.015f);
        // Letting go plays the engine sound exactly once.
        Assert.Single(Engine.Log.Skip(log), name + " plays motor");
        pedals.freiar();
        Engine.Run(5);
        // Braking for five seconds ends just below or on the floor of each case, 0.3 or 0.2.
        Assert.InRange((float)ride.deslocamento, floor - 0.01f, floor);
    }

    [Fact]
    public void WithNoPedalTouchedTheSpeedStaysAsSet()
    {
        var ride = Ride("fase2_perto", 1, "jogador(Clone)").GetComponent<movimentoPlayer>();
        Engine.Run(1);
        Assert.Equal(0.5f, ride.deslocamento);
    }

    [Fact]
    public void PassengersAreCountedHalfASecondApart()
    {
        var seats = Ride("fase1_longe", 1, "jogador(Clone)").GetComponent<movimentoPlayer>().passageirosVetor;
        // Both passengers are triggered at once, yet the second is counted only after the first.
        Scenes.Trigger(Scenes.New("passageiro", z: 12, tag: "passageiro"));
        Scenes.Trigger(Scenes.New("passageiro", z: 30, tag: "passageiro"));
        Engine.Run(0.7f);
        // By 0.7 s one passenger is in: the label, the first seat and the saved count all read 1,
        // and the second seat is still empty.
        Assert.Equal("= 1", Find<Text>("pontos").text);
        Assert.True(seats[0].activeSelf);
        Assert.False(seats[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("passageiros"));
        Engine.Run(0.7f);
        Assert.Equal("= 2", Find<Text>("pontos").text);
        Assert.True(seats[1].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("passageiros"));
    }

    [Fact]
    public void ObstacleFlagsTheCrashOnlyForTheBike()
    {
        Ride("fase1_longe", 1, "jogador(Clone)", obstacle: true);
        // A second collider at the same z must not flag a crash, and the crash sound and music
        // stop must happen once each.
        Scenes.New("pedra", z: 40).AddComponent<BoxCollider>();
        Engine.Run(1);
        Assert.Equal("false", PlayerPrefs.GetString("bateu"));
        Engine.Run(1);
        Assert.Equal("true", PlayerPrefs.GetString("bateu"));
        Assert.Equal(1, Count("Main Camera stops musica"));
        Assert.Equal(1, Count("obstaculo plays once batida"));
    }

    [Fact]
    public void HudShowsTheCountdownAddsTheCheckpointAndEndsTheRaceOnce()
    {
        Engine.Build("fase1_longe");
        var hud = Find<hudTempo>("hudTempo");
        Engine.Run(1.1f);
        // 1.1 s into the race the clock reads 69.
        Assert.Equal("c0 d6 u9", Lit(hud));
        Bike(20);
        Engine.Run(1);
        // The checkpoint adds 70 and one more second passes: 69 + 70 - 1 = 138.
        Assert.Equal("c1 d3 u8", Lit(hud));
        // Setting the clock to 2 from outside lets it run out within the next three seconds.
        PlayerPrefs.SetInt("tempo_corrida", 2);
        Engine.Run(3);
        Assert.True(hud.timesup.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString("bateu"));
        Assert.Equal("c0 d0 u0", Lit(hud));
        // Running out is handled once: the HUD stops at 000, flags the crash and plays the
        // game-over sound a single time.
        Assert.Equal(1, Count("hudTempo plays once gameOver"));
    }

    [Fact]
    public void CronometroCountsDownASecondApart()
    {
        Scenes.New("cronometro").AddComponent<cronometro>();
        Engine.Run(1.1f);
        Assert.Equal(69, PlayerPrefs.GetInt("tempo_corrida"));
        Engine.Run(1);
        Assert.Equal(68, PlayerPrefs.GetInt("tempo_corrida"));
        // Each tick logs the new value, so two ticks give exactly two log entries.
        Assert.Equal(new[] { "print 69", "print 68" }, Engine.Log);
    }

    [Fact]
    public void CheckpointAddsSeventySecondsAndBlinksToHidden()
    {
        Engine.Build("fase1_longe");
        Engine.Frame();
        var checkpoint = Find<refreshTempo>("refreshTempo").checkpoint;
        Bike(20);
        Engine.Frame();
        // The starting 70 plus the checkpoint's 70.
        Assert.Equal(140, PlayerPrefs.GetInt("tempo_corrida"));
        var changes = 0;
        for (var shown = checkpoint.activeSelf; Time.time < 2; shown = checkpoint.activeSelf)
        {
            Engine.Frame();
            if (checkpoint.activeSelf != shown) changes++;
        }
        // Nine show or hide switches within the first two seconds, ending hidden.
        Assert.Equal(9, changes);
        Assert.False(checkpoint.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeLeaveOrQuit()
    {
        var bike = Ride("fase1_longe", 1, "jogador(Clone)");
        var pause = Find<pause>("pause");
        Engine.Run(0.3f);
        pause.pauseunpause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.menuPause.activeSelf);
        Assert.False(bike.activeSelf);
        Assert.True(GameObject.Find("ads(Clone)"));
        var z = bike.transform.position.z;
        Engine.Run(1.5f);
        // With the time scale at 0 the clock stays at 70 through 1.5 s.
        Assert.Equal(70, PlayerPrefs.GetInt("tempo_corrida"));
        pause.pauseunpause();
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.menuPause.activeSelf);
        Engine.Frame();
        // After resuming, one frame is enough to see the bike move forward again.
        Assert.True(bike.transform.position.z > z);
        pause.exitgame();
        Assert.Equal("Quit", Engine.Log.Last());
        pause.continuegame();
        Engine.Frame();
        Assert.Equal("final", Application.loadedLevelName);

        Ride("fase1_longe", 1, "jogador(Clone)");
        // The time scale is zeroed by hand to check that the menu button restores it before
        // loading the shop.
        Time.timeScale = 0;
        Find<pause>("pause").menu();
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        Assert.Equal("escolha", Application.loadedLevelName);
    }
}
