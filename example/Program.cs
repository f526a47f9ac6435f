// The host program: builds the scenes the game loads and plays them from typed commands.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.Exec(line);
        }
    }
}
