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

        /// <summary>The hand touches the object, then goes back out.</summary>
        public void Touch(string path, string side = "right")
        {
            Do("hand " + side + " to " + path, "wait 0.1", "hand " + side + " by 0 0 -0.4", "wait 0.1");
        }

        /// <summary>The hand grabs the object's dial and rolls clockwise by that many degrees.</summary>
        public void Turn(string path, int degrees, string side = "right")
        {
            Do("hand " + side + " to " + path, "hand " + side + " roll 0", "wait 0.1", "trigger " + side + " on",
                "hand " + side + " roll " + -degrees, "wait 0.1", "trigger " + side + " off", "hand " + side + " by 0 0 -0.4", "wait 0.1");
        }

        /// <summary>The hand takes a part and lays it where the other object is.</summary>
        public void Carry(string part, string to, string side = "right")
        {
            Do("hand " + side + " to " + part, "wait 0.1", "trigger " + side + " on", "wait 0.1", "hand " + side + " to " + to, "wait 0.1",
                "trigger " + side + " off", "wait 0.1", "hand " + side + " by 0 0 -0.4", "wait 0.1");
        }

        /// <summary>The hand pulls a face's slider down and lets it go.</summary>
        public void Unlock(string face)
        {
            Do("hand right to " + face + "/Slider", "wait 0.1", "trigger right on", "wait 0.1", "hand right by 0 -0.15 0", "wait 0.1",
                "trigger right off", "hand right by 0 0 -0.4", "wait 0.1");
        }

        public static GameObject Object(string path) => Commands.Find(path);

        public static string Text(string path) => Get<TMPro.TMP_Text>(path).text;

        public static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
        }

        public static T Get<T>(string path) => Commands.Find(path).GetComponent<T>();
    }
}
