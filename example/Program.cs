// The start: plays the engine's part and reads typed lines from standard input until it ends.
using System;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Player.Help);
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Player.Run(line, Console.Out);
        }
    }
}
