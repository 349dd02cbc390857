/*
 * Plays the cube's exercises end to end: unlocking faces, the crank-rod length step, the free
 * exercise levels, the screw-nut assembly, completion effects and the quiz. Tests unlock faces,
 * send messages, carry parts into slots and touch buttons, then check which objects are active,
 * checkbox states, positions and emissive colours after set waits. Several flows chain: meeting
 * the length step shows the button that opens the quiz, and a correct quiz or a working screw-nut
 * assembly marks its exercise complete.
 */
using Melmeria.Exercices;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ExerciseTests
    {
        readonly Play play = new Play();

        /// <summary>
        /// Reads the emissive colour that a face's slider light effect currently shows, so the
        /// tests can compare face glows.
        /// </summary>
        static Color Emissive(string face) => Play.Get<CubeLightEffect>(face + "/Slider").emissive;

        [Fact]
        public void UnlockingAFaceShowsItsSystem()
        {
            Assert.False(Play.Object("VisEcrou").activeSelf);
            play.Unlock("FaceVisEcrous");
            play.Do("wait 0.3");
            // Unlocking hides the face, shows the screw-nut system and leaves the crank-rod system
            // hidden, with the slider back at 0.618.
            Assert.False(Play.Object("FaceVisEcrous").activeSelf);
            Assert.True(Play.Object("VisEcrou").activeSelf);
            Assert.False(Play.Object("BielleManivelle").activeSelf);
            Assert.Equal(0.618f, Play.Object("FaceVisEcrous/Slider").transform.localPosition.y, 4);
        }

        [Fact]
        public void InactiveFaceSpringsBackAndGlowsOrangeForTwoSeconds()
        {
            // The normal colour is read before unlocking so the test can later check that it comes
            // back.
            Color normal = Emissive("FaceInnactive");
            play.Unlock("FaceInnactive");
            play.Do("wait 0.5");
            Assert.True(Play.Object("FaceInnactive").activeSelf);
            Assert.Equal(0.618f, Play.Object("FaceInnactive/Slider").transform.localPosition.y, 3);
            // Only the green channel is compared: the inactive face glows orange half a second
            // after unlocking and is back to normal by 2 s.
            Assert.Equal(new Color(1f, 0.208f, 0).g, Emissive("FaceInnactive").g);
            play.Do("wait 1.5");
            Assert.Equal(normal.g, Emissive("FaceInnactive").g);
        }

        [Fact]
        public void CrankRodStepChecksTheLengthsOnceTheRodLightsBothMarkers()
        {
            play.Do("send FaceBielleManivelle hideElements", "wait 1.1");
            // After hideElements and 1.1 s, the step's markers sit at 0.15 and 0.35.
            Assert.Equal(0.15f, Play.Object("PointMin").transform.localPosition.x, 3);
            Assert.Equal(0.35f, Play.Object("PointMax").transform.localPosition.x, 3);
            Assert.False(Play.Object("QuizInterface").activeSelf);
            // Both sliders are dragged and released, and the 6 s wait gives the step time to
            // check; after this drag the rod is 0.24 m, which must not yet complete the step.
            play.Do("hand right to InputCrankLength/Slider", "wait 0.1", "trigger right on", "hand right by 0.0114 0 0", "wait 0.1", "trigger right off", "hand right by 0 0 -0.4",
                "hand left to InputRodLength/Slider", "wait 0.1", "trigger left on", "hand left by 0.0197 0 0", "wait 0.1", "trigger left off", "hand left by 0 0 -0.4", "wait 6");
            Assert.Equal(0.24f, Play.Get<Melmeria.Crankrod.CrankRod>("CrankRod").RodLength, 4);
            Assert.False(Play.Object("SuivantBM").activeSelf);
            Assert.False(Play.Get<Checkbox>("EtapeLongueurs/Checkbox").State);

            // A further 0.0084 drag on the rod slider completes the step, ticks its checkbox and
            // shows the next button.
            play.Do("hand left to InputRodLength/Slider", "wait 0.1", "trigger left on", "hand left by 0.0084 0 0", "wait 0.1", "trigger left off", "hand left by 0 0 -0.4", "wait 6");
            Assert.True(Play.Object("SuivantBM").activeSelf);
            Assert.True(Play.Get<Checkbox>("EtapeLongueurs/Checkbox").State);
            Assert.True(Play.Get<CrankRodStep>("EtapeLongueurs").Completed);

            Assert.False(Play.Object("QuizInterface").activeSelf);
            // The next button opens the quiz interface, which reaches full scale within 0.6 s.
            play.Touch("SuivantBM/Bouton");
            Assert.True(Play.Object("QuizInterface").activeSelf);
            play.Do("wait 0.6");
            Assert.Equal(1f, Play.Object("QuizInterface").transform.localScale.x, 3);
        }

        [Fact]
        public void FreeExerciseMovesItsMarkersLevelByLevelThenEnds()
        {
            play.Do("send FaceBielleManivelle hideElements", "wait 6");
            // The first level puts the free markers at 0.12 and 0.3 in world x and offers a next
            // button.
            Assert.Equal(0.12f, Play.Object("PointMinLibre").transform.position.x, 3);
            Assert.Equal(0.3f, Play.Object("PointMaxLibre").transform.position.x, 3);
            Assert.True(Play.Object("SuivantLibre").activeSelf);
            // The next level moves the max marker to 0.35; touching next on the last level shows
            // the end screen.
            play.Touch("SuivantLibre/Bouton");
            play.Do("wait 1");
            Assert.Equal(0.35f, Play.Object("PointMaxLibre").transform.position.x, 3);
            Assert.False(Play.Object("FinDePartie").activeSelf);
            play.Touch("SuivantLibre/Bouton");
            Assert.True(Play.Object("FinDePartie").activeSelf);
        }

        [Fact]
        public void ScrewNutStepChecksThePlacedPieces()
        {
            play.Do("send FaceVisEcrous hideElements", "wait 0.2");
            play.Carry("Clavette", "Screw_ClavettePosition");
            // A carried part snaps to its slot's position, marks the slot used and gives it the
            // EmplacementOk material.
            Assert.True(Play.Get<HoloEmplacement>("Screw_ClavettePosition").IsUsed);
            Assert.Equal("EmplacementOk", Play.Get<MeshRenderer>("Screw_ClavettePosition").sharedMaterial.name);
            Assert.Equal(Play.Object("Screw_ClavettePosition").transform.position, Play.Object("Clavette").transform.position);

            // Animating with only the key placed shows BadGame and leaves the step unticked.
            play.Touch("BoutonAnimer/Bouton");
            Assert.True(Play.Object("BadGame").activeSelf);
            Assert.False(Play.Get<Checkbox>("EtapeContraintes/Checkbox").State);

            // Once the circlip is added with the left hand, animating succeeds: GoodGame shows and
            // the step is ticked.
            play.Carry("Circlips_1", "Screw_CirclipsPosition", "left");
            play.Do("wait 0.5");
            play.Touch("BoutonAnimer/Bouton");
            Assert.True(Play.Object("GoodGame").activeSelf);
            Assert.False(Play.Object("BadGame").activeSelf);
            Assert.True(Play.Get<Checkbox>("EtapeContraintes/Checkbox").State);
            play.Do("wait 3");
            // After 3 s the nut has moved to x = 0.2 while the screw stays at 0, and GoodGame
            // hides a second later.
            Assert.Equal(0.2f, Play.Object("Nut").transform.localPosition.x, 3);
            Assert.Equal(0f, Play.Object("Screw").transform.localPosition.x, 3);
            play.Do("wait 1");
            Assert.False(Play.Object("GoodGame").activeSelf);

            // With looping set, a reset followed by 3 s leaves the nut at 0.1 instead.
            play.Do("set ScrewNut LoopType loop");
            play.Touch("BoutonReset/Bouton");
            play.Do("wait 3");
            Assert.Equal(0.1f, Play.Object("Nut").transform.localPosition.x, 3);
        }

        [Fact]
        public void CompletionColoursTheLockingFaceAndTurnsTheCube()
        {
            play.Unlock("FaceVisEcrous");
            play.Do("wait 0.3");
            play.Carry("Clavette", "Screw_ClavettePosition");
            play.Carry("Circlips_1", "Screw_CirclipsPosition", "left");
            play.Touch("BoutonAnimer/Bouton");
            // Completing the assembly in the unlocked face marks the exercise complete, colours
            // the face green, checked on red, hides the exercise face and backend, and starts the
            // cube turning.
            Assert.True(Play.Get<Exercice>("ExerciceVisEcrou").IsComplete);
            Assert.True(Play.Object("FaceVisEcrous").activeSelf);
            Assert.Equal(new Color(0.192f, 1.0f, 0.264f).r, Emissive("FaceVisEcrous").r);
            Assert.False(Play.Object("ExerciceFaceVE").activeSelf);
            Assert.False(Play.Object("BackendVE").activeSelf);
            play.Do("wait 0.8");
            // The cube is near 45° after 0.8 s and at 90° after 2 s.
            Assert.InRange(Play.Object("Cube").transform.rotation.eulerAngles.z, 40f, 50f);
            play.Do("wait 1.2");
            Assert.Equal(90f, Play.Object("Cube").transform.rotation.eulerAngles.z, 2);

            play.Do("send FaceBielleManivelle hideElements", "wait 0.1", "send ExerciceBielleManivelle Complete", "wait 0.1");
            // Completing the crank-rod exercise gives its face an orange glow, checked on the
            // green channel.
            Assert.Equal(new Color(1.0f, 0.208f, 0.0f).g, Emissive("FaceBielleManivelle").g);
        }

        [Fact]
        public void QuizAsksEachQuestionThenTellsTheExercise()
        {
            play.Do("send FaceBielleManivelle hideElements", "wait 0.1", "send Quiz StartQuiz", "wait 0.6");
            Assert.Equal("Quelle est la course du piston ?", Play.Text("Question"));
            Assert.Equal("La somme des deux longueurs", Play.Text("Reponse2/Texte"));
            play.Touch("Reponse0/Checkbox");
            play.Touch("QuizSuivant/Bouton");
            // The first answer alone is wrong and gives a red verdict.
            Assert.Equal("Mauvaise réponse", Play.Text("Verdict"));
            Assert.Equal(Color.red.r, Play.Get<TMPro.TMP_Text>("Verdict").color.r);

            // Touching a checkbox again unticks it, so this attempt has only answer 1 ticked; the
            // verdict turns green and the answer's text gains its explanation.
            play.Touch("Reponse0/Checkbox");
            play.Touch("Reponse1/Checkbox");
            play.Touch("QuizSuivant/Bouton");
            Assert.Equal("Bonne réponse", Play.Text("Verdict"));
            Assert.Equal(Color.green.g, Play.Get<TMPro.TMP_Text>("Verdict").color.g);
            Assert.Equal("Deux fois la longueur de la manivelle   Le piston va de L - R à L + R.", Play.Text("Reponse1/Texte"));
            play.Touch("QuizSuivant/Bouton");
            // The next question has only two answers and its checkboxes start cleared.
            Assert.Equal("Où la vitesse du piston est-elle nulle ?", Play.Text("Question"));
            Assert.False(Play.Object("Reponse2").activeSelf);
            Assert.False(Play.Get<Checkbox>("Reponse1/Checkbox").State);

            play.Touch("Reponse0/Checkbox");
            play.Touch("Reponse1/Checkbox");
            play.Touch("QuizSuivant/Bouton");
            // The first touch checks the answers and the second moves past the last question,
            // closing the quiz, recording success and completing the crank-rod exercise.
            play.Touch("QuizSuivant/Bouton");
            Assert.False(Play.Object("QuizInterface").activeSelf);
            Assert.True(Play.Get<Melmeria.Exercices.Quiz.Quiz>("Quiz").Succes);
            Assert.True(Play.Get<Exercice>("ExerciceBielleManivelle").IsComplete);
            Assert.False(Play.Object("ExerciceFaceBM").activeSelf);
        }
    }
}
