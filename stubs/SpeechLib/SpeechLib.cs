// Stand-in for Windows' speech voice (SAPI's SpeechLib): what would be said is written to the
// standard output, with its rate and volume.
using System;

namespace SpeechLib
{
    public enum SpeechVoiceSpeakFlags
    {
        SVSFDefault = 0,
        SVSFlagsAsync = 1
    }

    public interface SpVoice
    {
        int Volume { get; set; }
        int Rate { get; set; }
        int Speak(string text, SpeechVoiceSpeakFlags flags);
        void Pause();
    }

    public class SpVoiceClass : SpVoice
    {
        public int Volume { get; set; } = 100;
        public int Rate { get; set; }

        public int Speak(string text, SpeechVoiceSpeakFlags flags)
        {
            Console.WriteLine("[voice, rate " + Rate + ", volume " + Volume + "] " + text.Trim());
            return 1;
        }

        public void Pause() => Console.WriteLine("[voice] stopped");
    }
}
