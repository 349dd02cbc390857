/*
 * Shows a VideoClip on this mesh through a RenderTexture that serves as both the main texture and
 * the emission map, tinted by UIColor. Setting ouvr or ferm to true starts an opening or a closing
 * run, and Update first stops any running coroutine so only the latest request plays. Opening
 * plays from frame 0 and pauses at frameFinOuverture; closing starts at frameFinOuverture + 2,
 * pauses at frameFinFermeture and releases the texture. Start plays the clip once after delay
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Video;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(VideoPlayer))]
public class UI_AnimationTexture : MonoBehaviour
{
    public int frameFinOuverture;
    public int frameFinFermeture;
    public Color UIColor = new Color(0.286f, 0.706f, 1f);

    public bool  ouvr;
    public bool ferm;

    public int delay = 5;

    VideoPlayer vp;
    bool isPLaying;
    RenderTexture Rt;
    Coroutine cr;
    void Awake()
    {
        vp = GetComponent<VideoPlayer>();
        vp.playOnAwake = false;
        vp.Stop();

        if(delay == 0)
        {
            vp.playOnAwake = true;
        }
        else
        {
            vp.playOnAwake = false;
        }
        
        vp.source = VideoSource.VideoClip;
        vp.renderMode = VideoRenderMode.RenderTexture;
        // The texture is one pixel wider and one pixel taller than the clip, with a 24-bit depth
        // buffer.
        Rt = new RenderTexture((int)vp.clip.width +1 , (int)vp.clip.height + 1, 24);
        vp.targetTexture = Rt;
        
        GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Rt);

        GetComponent<MeshRenderer>().material.SetTexture("_EmissionMap", Rt);
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", UIColor);
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(playAfterDelay());
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so that changes to UIColor show while the scene runs.
        GetComponent<Renderer>().material.SetColor("_EmissionColor", UIColor);

        if (ouvr)
        {
            ouvr = false;
            if (cr != null)
            {
                StopCoroutine(cr);
            }
            cr = StartCoroutine(ouverture());
        }
        if (ferm)
        {
            ferm = false;
            if (cr != null)
            {
                StopCoroutine(cr);
            }
            cr = StartCoroutine(fermeture());
        }

        if (vp.isPlaying)
        {
            if (vp.frame == frameFinOuverture)
            {
                vp.Pause();
            }
            else if (vp.frame == frameFinFermeture)
            {
                vp.Pause();
                vp.targetTexture.Release();
            }
        }
    }

    IEnumerator ouverture()
    {
        vp.frame = 0;
        yield return new WaitForSeconds(0.1f);
        vp.Play();
    }

    IEnumerator fermeture()
    {
        // Closing starts two frames past the opening stop point, so the check in Update does not
        // pause it again at frameFinOuverture.
        vp.frame = frameFinOuverture + 2;
        yield return new WaitForSeconds(0.1f);
        vp.Play();
    }

    IEnumerator playAfterDelay()
    {
        yield return new WaitForSeconds(delay);
        vp.Play();
    }
}
