// Plays the engine's part: loads Title, then runs frames for typed commands and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene("Title");
// LoadScene only records the scene's index; this first frame builds Title and wakes its behaviours
// before anything is printed.
Engine.Frame();
Show();
// The loop also ends once a frame has called Application.Quit, because the flag is tested before
// the next read; end of input ends it as well.
for (string line; !Application.quitAsked && (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Defaults to 1, so "click bStart" takes the first match, while "click bStart 2" skips one and
    // takes the second shown object with that name, in screen order.
    int count = 1;
    if (words.Length == 0)
        continue;
    else if (words[0] == "key" && words.Length == 1)
        Input.anyKeyDown = true;
    else if (words[0] == "click" && words.Length > 1 && (words.Length == 2 || int.TryParse(words[2], out count))
        && Screen().Select(row => row.shown).Where(o => o.name == words[1]).Skip(count - 1).FirstOrDefault() is GameObject target)
        Engine.Click(target);
    else if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out count) && count > 0)
        for (int i = 1; i < count; i++)
            Engine.Frame();
    else if (words[0] == "load" && words.Length == 2 && Scenes.names.Contains(words[1]))
        SceneManager.LoadScene(words[1]);
    else
    {
        Console.WriteLine("unknown: " + line);
        // A rejected line runs no frame and prints no screen.
        continue;
    }
    // Every accepted command runs exactly one frame here, so "frames 3" runs two in its loop plus
    // this one, and a load is built during this frame.
    Engine.Frame();
    Show();
}
if (Application.quitAsked)
    Console.WriteLine("quit");

void Show()
{
    Console.WriteLine($"== {SceneManager.GetActiveScene().name}  state {GameManager.instance?.state}");
    foreach ((GameObject shown, int depth) in Screen())
    {
        string row = new string(' ', 2 * depth) + shown.name;
        if (shown.GetComponent<Text>() is Text text)
            row += $"  \"{text.text}\" alpha {text.color.a:0.00}";
        if (shown.GetComponent<Image>() is Image image)
            row += "  image " + (image.sprite?.name ?? "none");
        if (shown.GetComponent<Button>() != null)
            row += $"  [{shown.name}]";
        if (shown.GetComponent<Rigidbody2D>() != null)
            row += $"  at ({shown.transform.position.x:0.00}, {shown.transform.position.y:0.00})";
        if (shown.GetComponent<Animator>() is Animator animator)
            row += "  triggers {" + string.Join(", ", animator.triggers) + "}";
        Console.WriteLine(row);
    }
}

// Active objects in screen order, each with its depth.
IEnumerable<(GameObject shown, int depth)> Screen() => Engine.objects.Where(o => o.transform.parent == null && o.activeSelf).SelectMany(o => Below(o, 0));

// Depth-first: each object comes before its active children, which are one level deeper, and an
// inactive object hides its whole subtree.
IEnumerable<(GameObject shown, int depth)> Below(GameObject shown, int depth) => Enumerable.Range(0, shown.transform.childCount)
    .Select(i => shown.transform.GetChild(i).gameObject).Where(child => child.activeSelf)
    .SelectMany(child => Below(child, depth + 1)).Prepend((shown, depth));
