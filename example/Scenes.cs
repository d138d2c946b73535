// The scenes, as the host builds them: each builder stands in for one of Unity's scene files and makes just the
// objects that scene's scripts look up or are handed, wired as the inspector would. Art and sound are blank
// placeholders: empty objects and empty clips.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder here runs inside Engine.Build after the previous scene's objects are cleared, so
/// each object that New makes joins the scene being built. Prefabs come from Engine.Prefab and stay
/// outside it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.cs runs frames for as long as the loaded level still has this name.
    /// </summary>
    public const string First = "download";

    public static void Register()
    {
        Engine.Register(First, Download);
        Engine.Register("intro", () => Script<intro>("intro"));
        // The three menu levels share one builder, so they are the same scene under different
        // names.
        foreach (var menu in new[] { "menu1", "menu2", "menu3" }) Engine.Register(menu, Menu);
        // Both names build the same shop scene. Program waits on "menuEscolha" after the menu and
        // on "escolha" after the end screen.
        Engine.Register("menuEscolha", Escolha);
        Engine.Register("escolha", Escolha);
        // Builds nine ride levels. For n 1 the names are "fase1_longe", "fase1_pertoo" and
        // "fase1_fps"; n 2 and 3 use "perto" instead, as in "fase2_perto". Only the "_fps" views
        // build the first-person ride.
        for (int n = 1; n <= 3; n++)
            foreach (var view in new[] { "longe", n == 1 ? "pertoo" : "perto", "fps" })
                Engine.Register("fase" + n + "_" + view, () => Ride(view == "fps"));
        Engine.Register("final", Final);
    }

    static void Download()
    {
        var manager = Script<AssetBundleManager>("AssetBundleManager");
        manager.loader = Script<LoadAssetBundle>("LoadAssetBundle");
        manager.loader.bundleURL = "file://" + Path.Combine(AppContext.BaseDirectory, "bundle.unity3d");
        manager.LevelToLoad = "intro";
        // Program finds both of these by name and prints the bar and the status each frame.
        manager.loadingBar = New("loadingBar").AddComponent<Slider>();
        manager.status = New("status").AddComponent<Text>();
    }

    /// <summary>The menu's buttons: "play" at screen (0, 0), "carparking" at (2, 0), "fecha" at (4, 0).</summary>
    static void Menu()
    {
        MainCamera();
        // Each button is a one-unit box at z 5, and a tap casts a ray from its screen x along +z.
        // A tap hits the button whose x is within 0.5 of it: Tap(4) reaches "fecha", while Tap(1)
        // lies 1 from both "play" and "carparking" and hits nothing.
        Button("play", 0);
        Button("carparking", 2);
        Button("fecha", 4);
        var menu = Script<menu>("menu");
        menu.fade = Engine.Prefab("fade");
        // It starts inactive, so GameObject.Find cannot return it and the frame loop runs no
        // script on it.
        menu.propaganda = New("propaganda", active: false);
    }

    static void Escolha()
    {
        var shop = Script<escolha>("escolha");
        // The shop is given the loader's object, not the script. SceneLoader's own comment says
        // the shop sends it "CarregarFase".
        shop.sceneLoader = Script<SceneLoader>("sceneLoader").gameObject;
        shop.loading = New("loading", active: false);
        // Only carro1, nextBt, botaoPlay and cash start active. The other cars, backBt, comingsoon
        // and both buy buttons start hidden.
        shop.carro1 = New("carro1");
        shop.carro2 = New("carro2", active: false);
        shop.carro3 = New("carro3", active: false);
        shop.carro4 = New("carro4", active: false);
        shop.nextBt = New("nextBt");
        shop.backBt = New("backBt", active: false);
        shop.comingsoon = New("comingsoon", active: false);
        shop.botaoPlay = New("botaoPlay");
        shop.botaoBuy = New("botaoBuy", active: false);
        shop.botaoBuy3 = New("botaoBuy3", active: false);
        shop.select = Clip("select");
        shop.selectFase = Clip("selectFase");
        shop.coinAudio = Clip("coin");
        shop.cash = New("cash").AddComponent<Text>();
    }

    /// <summary>A ride: the road ahead holds a passenger at z 10, a checkpoint at z 20 and an obstacle at z 40.</summary>
    static void Ride(bool fps)
    {
        Script<controlePedais>("pedais");
        // One hidden object, shared by all six bikes below.
        var acelerando = New("acelerando", active: false);
        var carcaca = New("carcaca");
        carcaca.AddComponent<Animation>();
        // Nested under Canvas, so a lookup by the path "Canvas/people_cont/pontos" matches:
        // GameObject.Find follows the parent chain back from the last name.
        var people = New("people_cont", parent: New("Canvas"));
        New("pontos", parent: people).AddComponent<Text>();
        // Eighteen hidden seats named "banco 1" to "banco 18", all under people_cont.
        var seats = Enumerable.Range(1, 18).Select(i => New("banco " + i, parent: people, active: false)).ToArray();
        // One prefab, shared by the follow camera and the pause script.
        var ads = Engine.Prefab("ads");
        var camera = MainCamera(y: 2, z: -5);
        // Each ride gets only one camera script, chosen by the view. Either one receives the same
        // field names through Set.
        var follow = fps ? (MonoBehaviour)camera.AddComponent<camera_fps>() : camera.AddComponent<camera>();
        // Set looks fields up by name, so each name must be a public field of the chosen script.
        // Otherwise GetField gives null and the call throws.
        Set(follow, "pos", New("pos"), "clicktocontinue", New("clicktocontinue"), "ads", ads,
            "carroQuebrado", Engine.Prefab("carroQuebrado"));
        var models = new[] { "motoAmarela", "motoVermelha", "motoBranca", "motoAzul", "motoPreta", "motoHarley" };
        for (int i = 1; i <= 6; i++)
        {
            // For i 3 this is "jogador 3" in the outside views and "jogador3_fps" in first person.
            // The first bike's name carries no number.
            var bike = Engine.Prefab(fps ? (i == 1 ? "jogador_fps" : "jogador" + i + "_fps") : (i == 1 ? "jogador" : "jogador " + i));
            bike.tag = "jogador";
            bike.AddComponent<AudioSource>().clip = Clip("motor");
            bike.AddComponent<Rigidbody>();
            bike.AddComponent<BoxCollider>();
            var ride = fps ? (MonoBehaviour)bike.AddComponent<movimentoFP>() : bike.AddComponent<movimentoPlayer>();
            // Set is used instead of plain assignment because movimentoFP and movimentoPlayer are
            // different types that only share these field names.
            Set(ride, "speed", 10f, "deslocamento", 0.5f, "deslocamentoMaximo", 1f, "acelerando", acelerando);
            if (ride is movimentoPlayer player)
            {
                player.carcaca = carcaca;
                player.passageirosVetor = seats;
                player.somPassageiro = Clip("passageiro");
                player.somGritos = Clip("gritos");
            }
            // The camera gets bike i in the field named by models[i - 1]: i 1 fills motoAmarela
            // and i 6 fills motoHarley.
            Set(follow, models[i - 1], bike);
        }
        New(fps ? "CoupeP" : "TukTuk", z: 1);

        var road = Script<geraCenario>("estrada");
        // The road's own trigger is 4 units long along z, instead of the default 1.
        Trigger(road.gameObject, length: 4);
        road.terreno2 = Engine.Prefab("estrada2");
        road.posGer = New("posGer", z: 100);
        Trigger(New("passageiro", z: 10, tag: "passageiro"));
        var check = Script<refreshTempo>("refreshTempo", z: 20);
        Trigger(check.gameObject);
        check.checkpoint = New("checkpoint", z: 20);
        check.colect = Clip("colect");
        var obstacle = Script<colisao>("obstaculo", z: 40);
        Trigger(obstacle.gameObject);
        obstacle.colisaoAudio = Clip("batida");

        var hud = Script<hudTempo>("hudTempo");
        // The empty string turns the char into a string first; 'c' + 0 alone would add as numbers.
        // The loops make c0 to c9, d0 to d9 and u0 to u9: thirty digit objects, each with a
        // Renderer.
        foreach (var column in "cdu")
            for (int i = 0; i <= 9; i++) Set(hud, column + "" + i, New(column + "" + i).AddComponent<Renderer>().gameObject);
        hud.timesup = New("timesup", active: false);
        hud.gameOver = Clip("gameOver");
        var pause = Script<pause>("pause");
        pause.menuPause = New("menuPause", active: false);
        pause.ads = ads;
        pause.select = Clip("select");
    }

    /// <summary>The end screen's buttons: "retry" at screen (0, 0), "menu" at (2, 0).</summary>
    static void Final()
    {
        MainCamera();
        Button("retry", 0);
        Button("menu", 2);
        var end = Script<final_cena>("final_cena");
        end.telaLoading = New("telaLoading");
        end.telaLoading.AddComponent<Animation>();
        end.motoSom = Clip("moto");
        end.sceneLoader = Script<SceneLoader>("sceneLoader").gameObject;
    }

    /// <summary>
    /// Only z is placed and x and y stay 0, so callers that need them set the position again, as
    /// MainCamera and Button do.
    /// </summary>
    public static GameObject New(string name, float z = 0, string tag = "Untagged", bool active = true, GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(0, 0, z);
        o.transform.parent = parent?.transform;
        // Hidden objects stay in the engine's object list. Find and the frame loop simply skip
        // them.
        o.SetActive(active);
        return o;
    }

    /// <summary>A script on an object of its own, with the speaker its sounds play on.</summary>
    public static T Script<T>(string name, float z = 0) where T : MonoBehaviour, new()
    {
        var o = New(name, z);
        o.AddComponent<AudioSource>();
        return o.AddComponent<T>();
    }

    /// <summary>
    /// A clip with no data, only a name, which the log prints when it plays.
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A trigger as wide as the road, so that the bike meets it wherever the tilt has taken it.</summary>
    public static GameObject Trigger(GameObject o, float length = 1)
    {
        var box = o.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // With the bike's unit box, the overlap test needs |dx| * 2 < 40 + 1. The bike therefore
        // meets the trigger while its x is within 20.5 of the trigger's centre.
        box.size = new Vector3(40, 4, length);
        return o;
    }

    /// <summary>Inspector fields set by name: pairs of field and value.</summary>
    public static void Set(object script, params object[] fields)
    {
        // Fields come in name-value pairs; an odd count throws on the missing value.
        for (int i = 0; i < fields.Length; i += 2) script.GetType().GetField((string)fields[i]).SetValue(script, fields[i + 1]);
    }

    static GameObject MainCamera(float y = 0, float z = 0)
    {
        // Camera.main looks for the "MainCamera" tag.
        var camera = New("Main Camera", z, "MainCamera");
        camera.transform.position = new Vector3(0, y, z);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = Clip("musica");
        return camera;
    }

    static void Button(string tag, float x)
    {
        var button = New(tag, z: 5, tag: tag);
        button.transform.position = new Vector3(x, 0, 5);
        button.AddComponent<BoxCollider>();
    }
}
