using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The tests share one engine: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Loads a new scene and sends commands to it, as the example's reader does.</summary>
    public class Play
    {
        readonly Commands commands = new Commands(TextWriter.Null);

        public Play()
        {
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Scene.Build();
            Host.Frame();
        }

        public void Do(params string[] lines)
        {
            foreach (string line in lines)
                commands.Run(line);
        }

        public static T Get<T>(string path) => Commands.Find(path).GetComponent<T>();
    }
}
