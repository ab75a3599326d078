// The start: a console host that does the engine's part for the scenes Cover and MainGame. It runs
// frames at 60 a second while it reads commands from standard input, one a line:
//   tap             a touch anywhere (mouse button 0 for the next frame)
//   tap NAME        a touch on the named active object
//   back            the back key
//   wait SECONDS    runs that much game time
//   show            prints the screen as text
//   quit            ends the program, as does the end of the input
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float Frame = 1f / 60;

    public static void Main()
    {
        Screen.width = 1440;
        Screen.height = 2560;
        PlayerPrefs.path = "game.prefs";
        Scenes.Register();
        SceneManager.LoadScene("Cover");

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (!lines.IsCompleted)
        {
            if (lines.TryTake(out string line, (int)(Frame * 1000)) && !Run(line.Trim().Split(' ', 2)))
            {
                return;
            }
            EngineHost.Step(Frame);
        }
    }

    static bool Run(string[] command)
    {
        switch (command[0])
        {
            case "tap" when command.Length == 1:
                EngineHost.PressMouseButton(0);
                break;
            case "tap":
                GameObject target = GameObject.Find(command[1]);
                if (target == null)
                {
                    Console.WriteLine("no active object named " + command[1]);
                }
                else
                {
                    EngineHost.PointerDown(target);
                }
                break;
            case "back":
                EngineHost.PressKey(KeyCode.Escape);
                break;
            case "wait":
                for (float t = float.Parse(command[1], CultureInfo.InvariantCulture); t > 0; t -= Frame)
                {
                    EngineHost.Step(Frame);
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                Console.WriteLine("commands: tap, tap NAME, back, wait SECONDS, show, quit");
                break;
        }
        return true;
    }

    /// <summary>Each active object with a Text, Image or Button, indented under its parents.</summary>
    static void Show()
    {
        foreach (GameObject go in EngineHost.objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            string shown = null;
            if (text != null)
            {
                shown = "\"" + text.text + "\"";
            }
            else if (image != null && image.enabled)
            {
                shown = image.sprite != null ? "[" + image.sprite.name + "]" : "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            }
            else if (go.GetComponent<Button>() != null)
            {
                shown = "(button)";
            }
            if (shown != null)
            {
                string indent = "";
                for (Transform t = go.transform.parent; t != null; t = t.parent)
                {
                    indent += "  ";
                }
                Console.WriteLine(indent + go.name + ": " + shown);
            }
        }
    }
}
