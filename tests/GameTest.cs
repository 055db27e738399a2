using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew from empty PlayerPrefs and reads what it prints.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
        Game.Start();
    }

    protected string Printed { get { return output.ToString(); } }

    /// <summary>Runs the example's commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        return During(() => { foreach (string command in commands) Game.Command(command); });
    }

    protected string During(Action act)
    {
        int from = output.GetStringBuilder().Length;
        act();
        return output.ToString().Substring(from);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static string[] Shown() { return Host.Roots.Where(g => g.activeSelf).Select(g => g.name).ToArray(); }

    protected static string ChildSprite(string cell)
    {
        return Find(cell).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite?.name;
    }

    /// <summary>The name of the reference picture shown beside the board.</summary>
    protected static string Picture() { return Find("Picture").GetComponent<SpriteRenderer>().sprite.name; }

    protected static int Code(string cell) { return Find(cell).GetComponent<Cell>().selectedClrCode; }

    /// <summary>Paints the coloured cells of the shipped Level1 patterns and waits out the finish.</summary>
    protected string Finish(int level)
    {
        return level == 1
            ? Run("tap Red", "tap Cell 83", "tap Cell 85", "tap Black", "tap Cell 84", "wait 4")
            : Run("tap Yellow", "tap Cell 70", "tap Cell 98", "tap Blue", "tap Cell 84", "wait 4");
    }
}
