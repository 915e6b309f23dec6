// The start: does the engine's part for the game. It loads level 0 and plays the commands read from
// standard input, one a line, until the input ends, "quit", or the game quits.
using System;
using UnityEngine;

Levels.Register();
Host.Load(0);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
	Play.Command(line);
