// Starts the game: builds the scene, then after each typed command runs one frame and prints the screen.
// A command is a path to click (names from the root, or a child's index where names repeat), or
// path=text to type into an input field. End of input, or the game's quit, ends the program.
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
GameScene scene = GameScene.Open();
Console.WriteLine(scene.Screen());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    Console.WriteLine("> " + line);
    Run(() =>
    {
        int equals = line.IndexOf('=');
        if (equals >= 0) scene.Type(line.Substring(0, equals), line.Substring(equals + 1));
        else if (line.Length > 0) scene.Click(line);
    });
    if (quit) break;
    Run(scene.Frame);
    Console.WriteLine(scene.Screen());
}

// As in Unity, an exception in a script is logged and the game goes on.
static void Run(Action step)
{
    try
    {
        step();
    }
    catch (Exception e)
    {
        Console.WriteLine(e is InvalidOperationException && e.TargetSite?.DeclaringType == typeof(GameScene) ? e.Message : e.ToString());
    }
}
