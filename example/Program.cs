// The start: builds the splash scene, runs frames until it loads the game scene, then takes a user's
// input as lines on stdin (see Host.Execute).
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Host.Execute(line, Console.Out)) break;
        Host.Stop();
    }
}
