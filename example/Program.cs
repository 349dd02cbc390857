/*
 * Forces the invariant culture, builds the scene, runs one Host.Frame, then passes each
 * standard-input line to Commands until quit or end of input.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>Loads the scene, then reads commands from standard input, one a line.</summary>
    public static class Program
    {
        public static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Scene.Build();
            Host.Frame();
            var commands = new Commands(Console.Out);
            string line;
            while (!commands.Quit && (line = Console.ReadLine()) != null)
            {
                // Echoing piped input puts each command beside its output.
                if (Console.IsInputRedirected && line.Trim().Length > 0)
                    Console.WriteLine("> " + line.Trim());
                commands.Run(line);
            }
            // End of input still runs quit.
            if (!commands.Quit)
                commands.Run("quit");
        }
    }
}
