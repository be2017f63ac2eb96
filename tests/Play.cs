/*
 * Base for the test classes: it resets shared static state, captures console output, and offers
 * helpers that send commands to Host and read named objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from no saved values and plays through the host's commands, as a player types them.
/// </summary>
public abstract class Play
{
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one. Tests run
    /// one at a time because they all share these statics.
    /// </summary>
    protected Play()
    {
        Host.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quit = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.mousePosition = Vector3.zero;
        Advertisement.result = ShowResult.Finished;
        Console.SetOut(output);
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Host.Do);
    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static string Label(string name) => Get<Text>(name).text;
    protected static float Y(string name) => Host.Find(name).transform.position.y;
    /// <summary>
    /// Counts whole trimmed lines equal to the text, so a line that merely contains it does not
    /// match.
    /// </summary>
    protected int Count(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

    protected static void RunUntilGameOver()
    {
        FrameLoop.Load("Game");
        // Frame 0 skips the enabled check, so one step always runs. A run still going after 6000
        // steps is failed by the assertion.
        for (int frame = 0; frame < 6000 && (frame == 0 || Get<GameController>("GameController").enabled); frame++)
        {
            Do("1");
        }
        Assert.False(Get<GameController>("GameController").enabled);
    }
}
