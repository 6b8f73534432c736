// Plays the game from typed commands, one a line: tap N, click NAME, wait S.
using System;

Game.Start("Title");
Console.WriteLine(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(Game.Command(line));
}
