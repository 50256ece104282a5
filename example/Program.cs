using System;

public static class Program
{
    /// <summary>career N (levels 0 to 11) or free; then one command a line on standard input.</summary>
    public static void Main(string[] args)
    {
        bool free = args.Length > 0 && args[0] == "free";
        Level.Start(free ? GameMode.FreeFlightMode : GameMode.CareerMode, args.Length > 1 ? int.Parse(args[1]) : 0);
        Level.Execute("show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Level.Execute(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
