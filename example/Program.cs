using System;

namespace Example
{
    /// <summary>
    /// Plays Unity's part: starts the first scene, then hands the game one command a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host host = new Host();
            host.Start("Bootstrap");
            string line;
            while ((line = Console.ReadLine()) != null && host.Execute(line))
            {
            }
        }
    }
}
