using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine with the example's scenes registered.</summary>
public abstract class Game
{
    protected Game()
    {
        Engine.Reset();
        Scenes.Register();
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static void Tap(float x)
    {
        Input.Tap(x, 0);
        Engine.Frame();
    }

    /// <summary>Something tagged "jogador" with a collider, to touch a trigger with.</summary>
    protected static GameObject Bike(float z = 0)
    {
        var bike = Scenes.New("bike", z, "jogador");
        bike.AddComponent<BoxCollider>();
        return bike;
    }

    /// <summary>Leaves the trigger and comes back to it.</summary>
    protected static void Pass(GameObject bike)
    {
        var at = bike.transform.position;
        bike.transform.position = new Vector3(0, 0, 1000);
        Engine.Frame();
        bike.transform.position = at;
        Engine.Frame();
    }

    /// <summary>A scene of the test's own, built now; Build("test") builds it again.</summary>
    protected static void Scene(Action build)
    {
        Engine.Register("test", build);
        Engine.Build("test");
    }

    /// <summary>The level opens this many seconds from now, and not before.</summary>
    protected static void Opens(string level, float seconds)
    {
        var now = Application.loadedLevelName;
        Engine.Run(seconds - 0.1f);
        Assert.Equal(now, Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal(level, Application.loadedLevelName);
    }

    /// <summary>Holds for this many seconds from now, and no longer.</summary>
    protected static void Lasts(Func<bool> holds, float seconds)
    {
        Engine.Run(seconds - 0.1f);
        Assert.True(holds());
        Engine.Run(0.2f);
        Assert.False(holds());
    }

    protected static int Count(string line) => Engine.Log.Count(l => l == line);
}
