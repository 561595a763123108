// The host's part: loads the menu scene, then plays the player's lines from standard input, as
// Unity passes clicks and contacts to the scripts, and prints what the screen shows after each.
using System;
using System.Globalization;
using UnityEngine;

MenuScene.Load();
Engine.RunFrame(MenuScene.Frame);
Console.WriteLine(MenuScene.Screen());
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        MenuScene.Wait(seconds);
    else
    {
        GameObject target = MenuScene.Find(words[0]), argument = words.Length > 2 ? MenuScene.Find(words[2]) : null;
        if (target == null || words.Length < 2 || words.Length > 3 || (words.Length == 3 && argument == null))
            Console.WriteLine("no such object or line: " + line + " (try: <object> <method> [<object>], or wait <seconds>)");
        else
        {
            try { target.SendMessage(words[1], argument); }
            catch (Exception e) { Console.WriteLine($"{e.GetType().Name} in {line}: {e.Message}"); }
        }
        Engine.RunFrame(MenuScene.Frame);
    }
    Console.WriteLine(MenuScene.Screen());
}
