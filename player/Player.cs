/*
 * Drives the game from text commands. Main registers the scenes, loads build index 0 and passes
 * each input line to Execute until input ends. Click and Show both go through Active, which walks
 * the active scene's active objects depth first, and Find takes the first name match in that
 * order. Time moves forward only through Engine: a click runs one frame after its handlers, and
 * wait runs frames until the given seconds have passed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads scene 0, then reads one command a line from standard input:
/// click NAME, wait SECONDS, show. End of input quits.
/// </summary>
public static class Player
{
    public static void Main()
    {
        GameScenes.Register();
        SceneManager.LoadScene(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Execute(string line)
    {
        // The line splits at the first space only, so a name containing spaces stays whole. For
        // example, "click Card 1" gives the argument "Card 1".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";

        if (words[0] == "click")
        {
            Click(argument);
        }
        else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (words[0] == "show")
        {
            Show();
        }
        else if (words[0] != "")
        {
            Console.WriteLine("commands: click NAME, wait SECONDS, show");
        }
    }

    /// <summary>
    /// The active objects of the active scene, depth first.
    /// </summary>
    public static IEnumerable<Transform> Active()
    {
        // Root objects are taken in scene order, and each one's hierarchy is walked depth first.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => Active(root.transform));
    }

    public static GameObject Find(string name)
    {
        // When two active objects share a name, the one met first in this order wins.
        return Active().FirstOrDefault(t => t.name == name)?.gameObject;
    }

    private static IEnumerable<Transform> Active(Transform transform)
    {
        // An inactive object hides its whole subtree, because children are reached only through
        // active parents. The walk therefore yields only objects that are active in the hierarchy.
        if (!transform.gameObject.activeSelf)
        {
            yield break;
        }

        yield return transform;

        for (int i = 0; i < transform.childCount; ++i)
        {
            foreach (Transform child in Active(transform.GetChild(i)))
            {
                yield return child;
            }
        }
    }

    /// <summary>
    /// Sends the click to the object's pointer-click handlers (its Button among them), then runs a frame.
    /// </summary>
    private static void Click(string name)
    {
        GameObject target = Find(name);

        if (target == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }

        try
        {
            // Every pointer-click handler on the object gets its own new event. An exception is
            // logged and stops the remaining handlers, but the frame below still runs.
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(new PointerEventData());
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        // One frame lets Start, Update and coroutines react to the click before the next command
        // is read.
        Engine.Step();
    }

    /// <summary>
    /// The renderer's stand-in: each active object with what it shows.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);

        foreach (Transform transform in Active())
        {
            GameObject go = transform.gameObject;
            string line = transform.name;

            // Each ancestor adds two spaces. For example, Step1 under Steps under Instructions is
            // printed with four spaces.
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                line = "  " + line;
            }

            if (go.GetComponent<Image>() is Image image)
            {
                line += " sprite=" + (image.sprite ? image.sprite.name : "none") + " alpha=" + Number(image.color.a);
            }
            if (go.GetComponent<Text>() is Text text)
            {
                line += " text=\"" + text.text + "\"";
            }
            if (go.GetComponent<CanvasGroup>() is CanvasGroup group)
            {
                line += " alpha=" + Number(group.alpha);
            }
            // The turn is printed only when the y angle is not zero.
            if (transform.localEulerAngles.y != 0)
            {
                line += " turn=" + Number(transform.localEulerAngles.y);
            }
            if (go.GetComponent<FloatingMenuController>() is FloatingMenuController menu)
            {
                line += " drawer=" + Number(menu.drawer.sizeDelta.x);
            }
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                line += " color=" + sprite.color;
            }
            if (go.GetComponent<PlayableDirector>() is PlayableDirector director)
            {
                line += " director=" + director.state + " time=" + Number((float)director.time);
            }
            if (go.GetComponent<GridLayoutGroup>() is GridLayoutGroup grid)
            {
                line += " columns=" + grid.constraintCount + " cell=" + Number(grid.cellSize.x);
            }

            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Prints at most two decimals and drops trailing zeros: 1 prints as "1", 0.5 as "0.5" and
    /// 0.333 as "0.33".
    /// </summary>
    private static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
