// The start: opens MainMenu, then turns each typed line into the player's taps and keys and prints
// what the screen shows. Quitting, or the end of input, saves PlayerPrefs as Unity does.
using System;
using UnityEngine;

Scenes.MainMenu();
Console.WriteLine(Player.Screen());
string line;
while ((line = Console.ReadLine()) != null && Player.Run(line))
{
    Console.WriteLine(Player.Screen());
}
PlayerPrefs.Save();
