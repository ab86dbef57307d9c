// Helpers: the console host's steps, and the objects the asserts read.
using System.IO;
using LANRIDOR;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Play
{
    /// <summary>
    /// Static and process-wide, like Console.Out itself. Each test's constructor swaps in a fresh
    /// writer, which is why the assembly turns off parallel tests.
    /// </summary>
    protected static StringWriter log;

    public Play ()
    {
        System.Console.SetOut (log = new StringWriter ());
    }

    // Each line as the console host runs it: no error, and no exception logged by the game.
    protected static void Run (params string[] lines)
    {
        foreach (string line in lines)
        {
            // Only this line's output is searched, so an exception logged by an earlier line is
            // not blamed on this one.
            int start = log.ToString ().Length;
            // Host.Run returns an empty string on success and the error text otherwise.
            Assert.Equal ("", Host.Run (line));
            string logged = log.ToString ().Substring (start);
            Assert.False (logged.Contains ("Exception:"), line + ": " + logged);
        }
    }

    // Menu -> Game in missions or free mode, tutorial closed.
    protected static void Game (bool missions)
    {
        Run ("send MenuManager " + (missions ? "MissionsMode" : "FreeMode"), "step 2", "send GameManager ExitTutorial", "step 1");
    }

    protected static void Walk (int frames)
    {
        Run ("axis Vertical 1", "step " + frames, "axis Vertical 0");
    }

    protected static void Put (Component c, float x, float z)
    {
        c.transform.position = new Vector3 (x, 0f, z);
    }

    protected static T Find<T> (string name)
    {
        // Throws NullReferenceException if no active object has this name.
        return GameObject.Find (name).GetComponent<T> ();
    }

    protected static T A<T> () where T : Ability
    {
        return Player.Instance.GetAbility<T> ();
    }

    protected static GameManager GM => GameManager.Instance;
    protected static Player P => Player.Instance;
    protected static int Ads => GBNHZshow.Instance.shown;
}
