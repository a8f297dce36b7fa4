using System;

// Loads the game's scene and plays it from the commands on standard input, one a line.
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Host.Run(Console.In, Console.Out);
    }
}
