// The host that does Unity's part: it registers the scenes of Scenes.cs, loads the menu and runs
// frames driven by the commands read from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "commands: click PATH | drop PATH TARGET | wait SECONDS | show [PATH]";

    public static void Main()
    {
        Start();
        Console.WriteLine(Usage);
        string line;
        // Reading stops when standard input ends. Each line is one command, and each command ends
        // with at least one frame.
        while ((line = Console.ReadLine()) != null)
            Run(line);
        // Preferences reach PlayerPrefs.txt only here, after input has ended, so a run stopped
        // before then keeps none of its progress.
        PlayerPrefs.Save();
    }

    /// <summary>Starts the game anew, as a launch of the app does: what a last start kept goes first.</summary>
    public static void Start()
    {
        // Builders must be registered before the frame below, because the pending load of scene 0
        // calls SceneManager.builders[0] during that frame.
        Scenes.Register();
        // Removes a GameController or AdsManager left by an earlier Start in the same process
        // before scene 0 makes new ones.
        foreach (Type kept in new Type[] { typeof(GameController), typeof(AdsManager) })
        {
            Component found = (Component)UnityEngine.Object.FindObjectOfType(kept);
            if (found != null)
                UnityEngine.Object.Destroy(found.gameObject);
        }
        SceneManager.LoadScene(0);
        // A zero-length frame performs the load of scene 0 and calls Start on its active
        // behaviours without moving Time.time.
        Engine.Frame(0f);
    }

    public static void Run(string command)
    {
        string[] words = command.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        // Looked up before the verb is checked, so every command with a second word needs an
        // active object at that path, except wait, whose branch comes first.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // Branches are tried in order. After wait and a bare show, a missing object is reported,
        // so click and drop only reach objects that exist. A click on something that is neither a
        // Button nor a Toggle, or a drop whose target lacks an IDropHandler, prints the usage.
        if (verb == "wait" && words.Length == 2)
        {
            // Runs whole 1/30 s frames until the asked time is reached, so "wait 1" runs about
            // thirty frames, plus the one after the branches. A count that is not a number makes
            // float.Parse throw.
            for (float waited = 0f; waited < float.Parse(words[1], CultureInfo.InvariantCulture); waited += 1f / 30f)
                Engine.Frame(1f / 30f);
        }
        else if (verb == "show" && words.Length == 1)
        {
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                Show(root.transform, "");
        }
        else if (words.Length > 1 && target == null)
            Console.WriteLine("no active object at " + words[1]);
        else if (verb == "show")
            Show(target.transform, "");
        else if (verb == "click" && target.GetComponent<Button>() != null)
            target.GetComponent<Button>().onClick.Invoke();
        else if (verb == "click" && target.GetComponent<Toggle>() != null)
            target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
        else if (verb == "drop" && words.Length == 3 && GameObject.Find(words[2]) != null && GameObject.Find(words[2]).GetComponent<IDropHandler>() != null)
            GameObject.Find(words[2]).GetComponent<IDropHandler>().OnDrop(new PointerEventData { pointerDrag = target });
        else
            Console.WriteLine(Usage);
        // Every command, even an unknown one, ends with one 1/30 s frame, so a scene load it
        // requested happens before the next line is read.
        Engine.Frame(1f / 30f);
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object is left out together with everything under it, which matches what
        // GameObject.Find can reach.
        if (!t.gameObject.activeSelf)
            return;
        Text text = t.GetComponent<Text>();
        Toggle toggle = t.GetComponent<Toggle>();
        // Prints the name, then any label text in quotes with line breaks written as \n, then [on]
        // or [off] for a Toggle; a toggle named MusicToggle that is on prints as MusicToggle [on].
        Console.WriteLine(indent + t.gameObject.name + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "") + (toggle != null ? (toggle.isOn ? " [on]" : " [off]") : ""));
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
