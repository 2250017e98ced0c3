/*
 * Each test runs on a fresh first launch, and this class gives the helpers that play the game as a
 * player would. The constructor sends console output to a StringWriter, wipes PlayerPrefs and
 * starts the program. Tests then send commands through Run, read UI text and drop sequence
 * elements onto containers. They also compare Influence switch states with what a level file line
 * predicts. Console and PlayerPrefs are shared by the whole process, so the assembly attribute
 * runs tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as on a first launch, with what it prints in output.
/// </summary>
public class GameTest
{
    protected StringWriter output = new StringWriter();

    public GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>Opens the level, restarts and goes there from the menu, as a player does.</summary>
    protected static void Play(string world, int level)
    {
        // Mode 0 is Sequence and 1 is any other world. The world number is the name's last
        // character, so Play("Influence3", 15) sets isOpen1/World 3/15.
        int mode = world.StartsWith("Sequence") ? 0 : 1;
        PlayerPrefs.SetInt(string.Format("isOpen{0}/World {1}/{2}", mode, world[world.Length - 1], level), 1);
        Program.Start();
        Run("click Play", "click Select/" + world, "click " + world + "/" + level, "click Loading");
    }

    protected static void Drop(Component element, SequenceContainer place)
    {
        place.OnDrop(new PointerEventData { pointerDrag = element.gameObject });
    }

    protected static void SolveSequence(string wait = "wait 2.1")
    {
        Transform level = InGameController.Instance.currentLevel.transform;
        // Each target gets the first element whose id equals its neededId. The wait then lets the
        // finish play out.
        foreach (SequenceContainer target in level.Find("TargetPlaces").GetComponentsInChildren<SequenceContainer>())
            Drop(level.GetComponentsInChildren<SequenceElementScript>().First(e => e.id == target.neededId), target);
        Run(wait);
    }

    protected static string LevelLine(string file, int index)
    {
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", file))[index];
    }

    /// <summary>An Influence line's elements, all on, after its taps from firstTap on.</summary>
    protected static bool[] Switches(string line, int firstTap)
    {
        string[] parts = line.Split(';');
        string[] siblings = parts[0].Split('|');
        bool[] on = Enumerable.Repeat(true, siblings.Length).ToArray();
        // Flips commute and undo themselves, so all-on with the taps from firstTap applied is the
        // board once the first firstTap taps are played. For "1|0,2|1;0", tap 0 flips elements 0
        // and 1, giving off, off, on.
        foreach (string tap in parts[1].Split(',').Skip(firstTap))
            foreach (string i in (tap + "," + siblings[int.Parse(tap)]).Split(','))
                on[int.Parse(i)] = !on[int.Parse(i)];
        return on;
    }

    protected static bool[] SwitchesNow()
    {
        return InGameController.Instance.elementsHolder.transform.GetComponentsInChildren<InfluenceElement>().Select(e => e.isOn).ToArray();
    }
}
