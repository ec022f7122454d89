using System;

namespace Example
{
    /// <summary>
    /// The start: plays the host, one typed command a line, until the input ends or the game quits.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host.Boot();
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null)
                Host.Execute(line);
        }
    }
}
