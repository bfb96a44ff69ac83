using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with the console's scenes, and reads what the game prints.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter(), errors = new StringWriter();

    static Play() => Scenes.Register();

    protected Play()
    {
        Engine.Reset();
        UnityPurchasing.answerPaid = false;
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
        Console.SetError(errors);
    }

    protected static void Open(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
        Engine.Frame();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => GameObject.Find(name);
    protected static string Text(string name) => Named(name).GetComponent<TMP_Text>().text;
    protected static Step[] Steps => UnityEngine.Object.FindObjectsOfType<Step>();
    protected static Player Player => Find<Player>();

    /// <summary>
    /// Jumps, then carries the flying player onto the step, where the same trigger as a hop's ends
    /// it, and lets the camera follow.
    /// </summary>
    protected static void HopTo(Step step)
    {
        Engine.Tap();
        Engine.Frame();
        Player.transform.position = step.transform.position + new Vector3(0.2f, 0.6f);
        Engine.Run(1);
    }
}
