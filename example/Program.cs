using System;
using UnityEngine;

// Starts the game on the menu scene, then plays one typed line at a time until input ends.
GameHost host = new GameHost();
Console.WriteLine(host.Start());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine("> " + line);
    Console.WriteLine(host.Run(line.Trim()));
}
