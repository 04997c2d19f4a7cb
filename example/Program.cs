using System;

// The start: `dotnet run --project example`, then typed commands on standard input (see README).
public static class Program
{
    public static void Main()
    {
        Game game = new Game(echo: true);
        string line;
        while (!game.Quit && (line = Console.ReadLine()) != null)
        {
            game.Do(line);
        }
    }
}
