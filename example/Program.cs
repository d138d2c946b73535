// The host's part: registers the scenes, loads the first one and plays one session with scripted taps, tilt
// and pedals, printing the engine's log, then the cash, the loaded level and the passenger count.
using System;
using UnityEngine;
using UnityEngine.UI;

Engine.Echo = true;
Scenes.Register();
Engine.Build(Scenes.First);
var bar = GameObject.Find("loadingBar").GetComponent<Slider>();
var status = GameObject.Find("status").GetComponent<Text>();
for (int i = 0; i < 100 && Application.loadedLevelName == Scenes.First; i++)
{
    Engine.Frame();
    Console.WriteLine($"        bar {bar.value:0.00}, {status.text}");
}

Until("menu", 1);
Engine.Run(1);
Tap(4); // "fecha" closes the ad
Tap(0); // "play"
Until("menuEscolha", 3);

var shop = GameObject.Find("escolha").GetComponent<escolha>();
shop.next();
shop.comprar(); // refused: no cash
shop.back();
shop.carregarFase("fase2_perto");
Ride();
Tap(0); // "retry"
Ride();
Tap(2); // "menu"
Until("escolha", 2);
Console.WriteLine($"cash {PlayerPrefs.GetInt("cash")}, level {Application.loadedLevelName}, passengers {PlayerPrefs.GetInt("passageiros")}");

// Runs frames until a level whose name starts with this opens, or the time is up.
static void Until(string level, float seconds)
{
    for (float t = 0; t < seconds && !Application.loadedLevelName.StartsWith(level); t += 0.02f) Engine.Frame();
}

static void Tap(float x)
{
    Input.Tap(x, 0);
    Engine.Frame();
}

// Accelerator down, a tilt each way, then the pedal let go until the obstacle ends the ride on "final".
static void Ride()
{
    Until("fase", 2);
    Engine.Run(0.04f); // the camera spawns the bike, which starts on the next frame
    var pedals = GameObject.Find("pedais").GetComponent<controlePedais>();
    pedals.acelerar();
    Engine.Run(0.5f);
    Input.acceleration = new Vector3(-0.5f, 0, 0);
    Engine.Run(0.3f);
    Input.acceleration = new Vector3(0.5f, 0, 0);
    Engine.Run(0.3f);
    Input.acceleration = default;
    pedals.soltar();
    Until("final", 10);
}
