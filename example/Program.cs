// Starts the game's scene with the settings given as NAME=VALUE, then plays the lines of standard input, one a step.
var game = new Game(args);
// The layout comes out once, before any input line.
System.Console.WriteLine(game.Layout());
for (string line; (line = System.Console.ReadLine()) != null;)
	System.Console.WriteLine(game.Do(line));
