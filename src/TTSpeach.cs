using UnityEngine;
using SpeechLib;
using System.IO;

public class TTSpeach : MonoBehaviour
{
    public string intro;
    public string bielleManivelle;

    [Range(0,10)]
    public int voiceRate = 2;

    SpVoice voice;

    /// <summary>
    /// Reads from Application.dataPath/StreamingAssets/TTS as a plain file path, since a player
    /// build keeps StreamingAssets as files. A missing file throws.
    /// </summary>
    string loadXMLStandalone(string fileName)
    {
        string path = Path.Combine("StreamingAssets/TTS", fileName);
        string filePath = Path.Combine(Application.dataPath, path);
        StreamReader reader = new StreamReader(filePath);
        string result = reader.ReadToEnd();
        reader.Close();
        return result;
    }
    void newVoice()
    {
        voice = new SpVoiceClass();
        voice.Volume = 100;
        voice.Rate = voiceRate;
    }
    void Awake()
    {
        newVoice();

        intro = loadXMLStandalone("01_Introduction.txt");
        bielleManivelle = loadXMLStandalone("02_Exercice BielleManivelle.txt");
    }
    public void speak(string str)
    {
        // The async flag makes this return at once while speech plays in the background.
        voice.Speak(str, SpeechVoiceSpeakFlags.SVSFlagsAsync);
    }
    public void stop()
    {
        // The paused voice is left for a fresh one, so the narrator can speak and stop again.
        voice.Pause();
        newVoice();
    }
}
