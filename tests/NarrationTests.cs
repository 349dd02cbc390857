/*
 * Checks how typed text, spoken lines and the video panel unfold over time, reading the voice from
 * console output. The constructor sends Console.Out to a StringWriter that the tests read back,
 * and Dispose restores the original writer after each test so one test's output does not leak into
 * another.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The voice, typed text and the video panel.</summary>
    public class NarrationTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put the console back.
        /// </summary>
        readonly TextWriter console = Console.Out;
        readonly StringWriter said = new StringWriter();
        readonly Play play = new Play();

        public NarrationTests()
        {
            Console.SetOut(said);
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }

        [Fact]
        public void WriteTextTypesWhileSpeakingThenShowsItsElements()
        {
            const string text = "Bienvenue ! Choisissez une face du cube pour commencer.";
            // Typing starts at 1 s: nothing at 0.98 s, one letter at 1.0 s, then a letter every
            // 0.02 s, so at 1.1 s there are 1 + 0.1 / 0.02 = 6 letters, "Bienve".
            play.Do("wait 0.98");
            Assert.Equal("", Play.Text("Bienvenue"));
            play.Do("wait 0.02");
            Assert.Equal("B", Play.Text("Bienvenue"));
            Assert.Contains("[voice, rate 1, volume 80] " + text, said.ToString());
            play.Do("wait 0.1");
            Assert.Equal("Bienve", Play.Text("Bienvenue"));
            Assert.False(Play.Object("BoutonsAccueil").activeSelf);
            // Waiting 0.02 s per character finishes the text, then the home buttons appear small
            // and reach full size within 6 s.
            play.Do("wait " + (text.Length * 0.02f));
            Assert.Equal(text, Play.Text("Bienvenue"));
            Assert.True(Play.Object("BoutonsAccueil").activeSelf);
            Assert.InRange(Play.Object("BoutonsAccueil").transform.localScale.x, 0f, 0.5f);
            play.Do("wait 6");
            Assert.Equal(Vector3.one, Play.Object("BoutonsAccueil").transform.localScale);

            play.Do("send Bienvenue StopVoice", "send Bienvenue StopVoice");
            // Split yields two parts only when "[voice] stopped" appears once, so the second stop
            // writes nothing.
            Assert.Equal(2, said.ToString().Split("[voice] stopped").Length);
        }

        [Fact]
        public void NarratorSaysItsTextsOnItsButtonsAndStops()
        {
            play.Touch("BoutonIntro/Bouton");
            Assert.Contains("[voice, rate 2, volume 100] Bienvenue dans l'espace de travaux dirigés.", said.ToString());
            play.Touch("BoutonExercice/Bouton");
            Assert.Contains("] Réglez la longueur de la manivelle", said.ToString());
            play.Touch("BoutonStop/Bouton");
            // Stopping writes the stopped line last, and touching the intro button afterwards
            // speaks it again.
            Assert.EndsWith("[voice] stopped" + Environment.NewLine, said.ToString());
            play.Do("wait 0.5");
            play.Touch("BoutonIntro/Bouton");
            string afterStop = said.ToString().Substring(said.ToString().LastIndexOf("[voice] stopped"));
            Assert.Contains("[voice, rate 2, volume 100] Bienvenue dans", afterStop);
        }

        [Fact]
        public void VideoPausesAtTheEndOfItsOpeningThenClosesAndOpensAgain()
        {
            var player = Play.Get<UnityEngine.Video.VideoPlayer>("Video");
            // The video starts between 0.9 and 1.1 s, then pauses on frame 40 with its render
            // texture created.
            play.Do("wait 0.9");
            Assert.False(player.isPlaying);
            play.Do("wait 0.2");
            Assert.True(player.isPlaying);
            play.Do("wait 2");
            Assert.False(player.isPlaying);
            Assert.Equal(40, player.frame);
            Assert.True(player.targetTexture.IsCreated());

            // Setting ferm plays on to frame 90, stops and releases the texture; ouvr replays from
            // the start and pauses again at frame 40.
            play.Do("set Video ferm true", "wait 2.5");
            Assert.Equal(90, player.frame);
            Assert.False(player.isPlaying);
            Assert.False(player.targetTexture.IsCreated());

            play.Do("set Video ouvr true", "wait 0.5");
            Assert.True(player.isPlaying);
            Assert.InRange(player.frame, 1, 20);
            play.Do("wait 2");
            Assert.Equal(40, player.frame);
        }
    }
}
