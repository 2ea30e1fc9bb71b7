// Host: the game's console start: boots into the menu, then runs the commands read from standard input
// (wait, hold, click, slide, screen, quit) and prints their results; the end of input quits.
using System;

public static class Program
{
    public static int Main()
    {
        if (!GameHost.Boot())
        {
            Console.WriteLine("error: the menu did not open");
        }
        string line;
        while (!GameHost.Quitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string output = GameHost.Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        if (!GameHost.Quitting)
        {
            GameHost.Quit();
        }
        return 0;
    }
}
