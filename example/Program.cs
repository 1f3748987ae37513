using System;

/// <summary>
/// The start: launches the game and plays it with the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameHost host = new GameHost();
        host.Launch();

        string line;
        while (null != (line = Console.ReadLine()) && host.Execute(line))
        {
        }
    }
}
