/*
 * Reads a text file from the streaming assets folder. After a delay, it speaks the text aloud and
 * types it into the TextMeshPro one character at a time. When typing ends, each listed element is
 * switched on and scaled up from zero. StopVoice and quitting both pause the voice and drop it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using SpeechLib;
using System.IO;

public class WriteText : MonoBehaviour
{
    delegate IEnumerator CoroutineMethod();
    [Range(0.01f, 5f)]
    public float vitesseTexte = 0.5f;
    public float delay = 1f;
    public string XmlFileToRead;
    [Range(0, 5)]
    public int voiceRate;
    [Range(0,100)]
    public int volumeVoice;
    public List<GameObject> ActivateElements;


    private string texte = string.Empty;
    private SpVoice voice;

    // Use this for initialization
    void Start()
    {
        voice = new SpVoiceClass();
        voice.Volume = volumeVoice;
        voice.Rate = voiceRate;

        GetComponent<TextMeshPro>().text = string.Empty;

        texte = loadXMLStandalone(XmlFileToRead);

        StartCoroutine(launchAfterDelay(writeText, delay));
    }

    string loadXMLStandalone(string fileName)
    {
        string FilePath = Path.Combine(Application.dataPath + "/StreamingAssets/TTS", fileName);

        // Path.Combine returns its second part when that part is rooted, so this leaves the
        // dataPath-based path as it was.
        FilePath = Path.Combine(Application.dataPath, FilePath);

        // A missing file throws here, and Start ends before the coroutine begins.
        StreamReader r = new StreamReader(FilePath);

        string s = r.ReadToEnd();
        r.Close();

        return s;
    }

    IEnumerator launchAfterDelay(CoroutineMethod function, float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(function());
    }

    IEnumerator writeText()
    {
        // Asynchronous speech returns at once, so the voice and the typing run together.
        voice.Speak(texte, SpeechVoiceSpeakFlags.SVSFlagsAsync);


        // For an empty text, the loop never runs.
        for (int i = 0; i != texte.Length; )
        {
            i++;
            GetComponent<TextMeshPro>().text = texte.Substring(0, i);

            // The wait is vitesseTexte times the last frame's length: 0.5 at 60 frames a second is
            // about 8 ms, so at most one character is added per frame.
            yield return new WaitForSeconds((vitesseTexte) * Time.deltaTime);
        }

        if (ActivateElements.Count > 0)
        {
            foreach (var el in ActivateElements)
            {
                if (el != null)
                {
                    el.SetActive(true);
                    iTween.ScaleFrom(el, iTween.Hash("scale", Vector3.zero, "speed", 0.3f, "easeType", iTween.EaseType.easeOutElastic.ToString()));
                }

            }
        }



    }

    private void OnApplicationQuit()
    {
        if (voice != null)
        {
            voice.Pause();
            voice = null;
        }
    }

    public void StopVoice()
    {
        if (voice == null)
            return;

        voice.Pause();
        voice = null;
    }
}
