// Stand-in for the engine's (Unity's) video player: a clip's frames advance in scene time while
// it plays, into its target texture. No picture is decoded.
namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip
    }

    public enum VideoRenderMode
    {
        RenderTexture
    }

    public class VideoClip : Object
    {
        public uint width, height;
        public ulong frameCount;
        public double frameRate = 25;
    }

    public class VideoPlayer : MonoBehaviour
    {
        double time;

        public VideoClip clip;
        public bool playOnAwake = true;
        public VideoSource source;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;

        public bool isPlaying { get; private set; }

        public long frame
        {
            get { return (long)(time * clip.frameRate + 1e-6); }
            set { time = value / clip.frameRate; }
        }

        public void Play()
        {
            isPlaying = true;
            targetTexture?.Create();
        }

        public void Pause() => isPlaying = false;

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        /// <summary>
        /// Playback starts here in Start, after every Awake has run, whereas Unity's playOnAwake
        /// starts the player as soon as it awakes.
        /// </summary>
        void Start()
        {
            if (playOnAwake)
                Play();
        }

        void Update()
        {
            if (!isPlaying)
                return;
            time += Time.deltaTime;
            if (frame >= (long)clip.frameCount - 1)
            {
                frame = (long)clip.frameCount - 1;
                isPlaying = false;
            }
        }
    }
}
