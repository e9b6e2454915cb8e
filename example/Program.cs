using System;

/// <summary>
/// dotnet run --project example -- LEVEL: starts the mission on LEVEL (none: level 1), then reads
/// one command a line until its input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Mission.Start(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Mission.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
