/*
 * Checks interface pieces used across the scene: toggle and auto-resetting buttons, layer buttons,
 * glowing panels and tab groups, opening and closing animations, and controller haptics. Haptics
 * are measured by counting each hand's controller pulses before and after an action, and colours
 * are read from the emission of each piece's material.
 */
using Melmeria.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Buttons, panels and haptics.</summary>
    public class InterfaceTests
    {
        readonly Play play = new Play();

        /// <summary>
        /// Looks up the controller for the tracked object's device index and returns its pulse
        /// count, so tests compare counts before and after an action.
        /// </summary>
        static int Pulses(string side) => SteamVR_Controller.Input((int)Play.Get<SteamVR_TrackedObject>("Controller_" + side).index).Pulses;

        static Color Emission(string path) => Play.Get<MeshRenderer>(path).sharedMaterial.GetColor("_EmissionColor");

        [Fact]
        public void BoutonTogglesOnEachTouchAndPulsesTheHand()
        {
            play.Do("send FaceBielleManivelle hideElements", "wait 0.1");
            int pulses = Pulses("right");
            play.Touch("BoutonScara/Bouton");
            var bouton = Play.Get<Bouton>("BoutonScara/Bouton");
            // When active, the button hides its own mesh, lights its quad green and pulses the
            // right hand once; a second touch brings back the blue quad and the mesh.
            Assert.True(bouton.IsActive);
            Assert.False(Play.Get<MeshRenderer>("BoutonScara/Bouton").enabled);
            Assert.Equal(new Color(0.1f, 1f, 0.45f).g, Emission("BoutonScara/Quad").g);
            Assert.Equal(pulses + 1, Pulses("right"));
            play.Touch("BoutonScara/Bouton");
            Assert.False(bouton.IsActive);
            Assert.True(Play.Get<MeshRenderer>("BoutonScara/Bouton").enabled);
            Assert.Equal(new Color(0.2f, 0.6f, 1f).g, Emission("BoutonScara/Quad").g);
        }

        [Fact]
        public void BoutonWithAutoResetResetsAfterItsDelayAndIgnoresTouchesMeanwhile()
        {
            play.Touch("BoutonIntro/Bouton");
            var bouton = Play.Get<Bouton>("BoutonIntro/Bouton");
            Assert.True(bouton.IsActive);
            // A touch while the auto-reset button is active leaves it active, and it goes back by
            // itself within 0.2 s.
            play.Touch("BoutonIntro/Bouton");
            Assert.True(bouton.IsActive);
            play.Do("wait 0.2");
            Assert.False(bouton.IsActive);
        }

        [Fact]
        public void BoutonSurCalqueSwapsItsObjectsAndResetsItself()
        {
            play.Touch("CalqueCourbe/btn");
            Assert.False(Play.Get<MeshRenderer>("CalqueCourbe/btn").enabled);
            // The first touch shows Courbe, hides CourbeMasquee and dims the quad's blue to
            // 115/255; the second restores both.
            Assert.True(Play.Object("Courbe").activeSelf);
            Assert.False(Play.Object("CourbeMasquee").activeSelf);
            Assert.Equal(115f / 255, Emission("CalqueCourbe/Quad").b, 4);
            play.Touch("CalqueCourbe/btn");
            Assert.True(Play.Get<MeshRenderer>("CalqueCourbe/btn").enabled);
            Assert.False(Play.Object("Courbe").activeSelf);
            Assert.Equal(1f, Emission("CalqueCourbe/Quad").b, 4);
            // Right after the third touch the button still looks inactive; only 3 s later does it
            // show as active with Courbe visible.
            play.Touch("CalqueCourbe/btn");
            Assert.True(Play.Get<MeshRenderer>("CalqueCourbe/btn").enabled);
            play.Do("wait 3");
            Assert.False(Play.Get<MeshRenderer>("CalqueCourbe/btn").enabled);
            Assert.True(Play.Object("Courbe").activeSelf);
        }

        [Fact]
        public void PanelGlowsWhileTouchedAlongItsEdges()
        {
            BoxCollider[] edges = Play.Object("PanneauHolo").GetComponents<BoxCollider>();
            // The panel has box colliders along its edges: the first is a 0.4 × 0.025 × 0.03 strip
            // at z = 0.09, the second sits at z = −0.095 and the fourth at x = −0.2.
            Assert.Equal(new Vector3(0, 0, 0.09f), edges[0].center);
            Assert.Equal(new Vector3(0.4f, 0.025f, 0.03f), edges[0].size);
            Assert.Equal(new Vector3(0, 0, -0.095f), edges[1].center);
            Assert.Equal(new Vector3(-0.2f, 0, 0), edges[3].center);
            // A hand at the panel edge raises the background's green emission to 0.65, and pulling
            // it 0.4 away on z drops it back to 0.5.
            play.Do("hand right to PanneauHolo 0.2 0 0", "wait 0.1");
            Assert.Equal(0.65f, Emission("PanneauHolo/Interface_Holographique_BACKGROUND").g, 4);
            play.Do("hand right by 0 0 -0.4", "wait 0.1");
            Assert.Equal(0.5f, Emission("PanneauHolo/Interface_Holographique_BACKGROUND").g, 4);
        }

        [Fact]
        public void TabGroupGlowsWhenTouchedAndItsTriggersShowOneTabWithItsTexture()
        {
            var background = Play.Get<MeshRenderer>("Onglets/Interface_Holographique_BACKGROUND");
            Assert.Equal("TextureOnglet1", background.sharedMaterial.mainTexture.name);
            play.Do("hand right to Onglets 0.2 0 0", "wait 0.1");
            Assert.Equal(0.65f, Emission("Onglets/Interface_Holographique_BACKGROUND").g, 4);
            play.Do("hand right by 0 0 -0.4", "wait 0.1");
            Assert.Equal(0.5f, Emission("Onglets/Interface_Holographique_BACKGROUND").g, 4);
            // Touching the second trigger shows only its tab and swaps the background texture to
            // match.
            play.Touch("TabTrigger2");
            Assert.False(Play.Object("Onglet1").activeSelf);
            Assert.True(Play.Object("Onglet2").activeSelf);
            Assert.Equal("TextureOnglet2", background.sharedMaterial.mainTexture.name);
        }

        [Fact]
        public void InterfaceGrowsFromZeroOnOpenAndHidesOnClose()
        {
            // After one full open and close the interface is hidden; reopening starts it small and
            // brings it to full scale within 0.6 s.
            play.Do("send FaceBielleManivelle hideElements", "send QuizInterface Open", "wait 0.6", "send QuizInterface Close");
            Assert.False(Play.Object("QuizInterface").activeSelf);
            play.Do("send QuizInterface Open", "wait 0.1");
            Assert.True(Play.Object("QuizInterface").activeSelf);
            Assert.InRange(Play.Object("QuizInterface").transform.localScale.x, 0.01f, 0.9f);
            play.Do("wait 0.5");
            Assert.Equal(Vector3.one, Play.Object("QuizInterface").transform.localScale);
        }

        [Fact]
        public void ControllerVibrationPulsesByNameAndTwiceWhereASliderIsHeld()
        {
            var manager = Play.Get<GameManager>("GameManager");
            int right = Pulses("right"), left = Pulses("left");
            // Right and Left pulse only the named hand, also when no value is passed, and Both
            // pulses each hand once.
            manager.ControllerVibration(ControllerSide.Right, 300);
            Assert.Equal((right + 1, left), (Pulses("right"), Pulses("left")));
            manager.ControllerVibration(ControllerSide.Left);
            Assert.Equal((right + 1, left + 1), (Pulses("right"), Pulses("left")));
            manager.ControllerVibration(ControllerSide.Both);
            Assert.Equal((right + 2, left + 2), (Pulses("right"), Pulses("left")));

            play.Do("send FaceBielleManivelle hideElements", "wait 0.1", "hand right to InputRodLength/Slider", "wait 0.1", "trigger right on", "wait 0.1");
            right = Pulses("right");
            left = Pulses("left");
            // With None passed, the hand holding a slider still gets two pulses and the other hand
            // one, and controller 2 records 200 as the last value.
            manager.ControllerVibration(ControllerSide.None, 200);
            Assert.Equal((right + 2, left + 1), (Pulses("right"), Pulses("left")));
            Assert.Equal(200, SteamVR_Controller.Input(2).LastPulse);
        }

        [Fact]
        public void GrabbingAPartPulsesTheHoldingController()
        {
            int left = Pulses("left");
            // The part is detached first, so the final null parent shows that release undoes the
            // grab's move under CatchPoint.
            Play.Object("PieceFlottante").transform.SetParent(null);
            play.Do("hand left to PieceFlottante", "wait 0.1", "trigger left on", "wait 0.1");
            // Grabbing pulses the left hand once and marks the part as grabbed.
            Assert.Equal(left + 1, Pulses("left"));
            Assert.True(Play.Get<InteractiblePart>("PieceFlottante").IsGrabed);
            Assert.Equal("CatchPoint", Play.Object("PieceFlottante").transform.parent.name);
            play.Do("trigger left off", "wait 0.1");
            Assert.Null(Play.Object("PieceFlottante").transform.parent);
        }
    }
}
