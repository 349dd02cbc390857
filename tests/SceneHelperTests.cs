/*
 * Drives a freshly built scene through the Play helper and checks what its scene components do
 * over time: generated meshes, rotations, objects that follow or face others, colour effects, and
 * objects that appear or disappear. Each test sends text commands, lets frames run with "wait",
 * then reads transforms, meshes and material properties by object path.
 */
using Melmeria.Parts;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Generated meshes, rotations, followers, colour effects, showing and hiding.</summary>
    public class SceneHelperTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a new Play, whose
        /// constructor rebuilds the scene.
        /// </summary>
        readonly Play play = new Play();

        /// <summary>
        /// sharedMesh reads the mesh the generator assigned without making a per-object copy, as
        /// MeshFilter.mesh would.
        /// </summary>
        static Mesh MeshOf(string path) => Play.Get<MeshFilter>(path).sharedMesh;

        [Fact]
        public void GeneratorsBuildTheirMeshes()
        {
            // One short wait lets the generators run before their meshes are read.
            play.Do("wait 0.02");
            Mesh box = MeshOf("BoxGenerator");
            // A box with four vertices per face has 6 × 4 = 24 vertices and 6 × 2 triangles × 3 =
            // 36 indices.
            Assert.Equal((24, 36), (box.vertexCount, box.triangles.Length));
            Assert.Equal((0f, 0.2f), (box.bounds.min.x, box.bounds.max.x));
            // The minimum x stays 0 while the maximum follows Length, so the box grows from its
            // origin along x.
            play.Do("set BoxGenerator Length 0.5", "wait 0.02");
            Assert.Equal(0.5f, MeshOf("BoxGenerator").bounds.max.x);

            Mesh tube = MeshOf("TubeGenerator");
            Assert.Equal((200, 576), (tube.vertexCount, tube.triangles.Length));
            Assert.Equal(0.9f, Play.Get<TubeGenerator>("TubeGenerator").InnerBottomRadius, 5);
            Assert.Equal((0f, 1f), (tube.bounds.min.y, tube.bounds.max.y));

            Mesh part = MeshOf("Tube");
            Assert.Equal((200, 576), (part.vertexCount, part.triangles.Length));
            Play.Near(new Vector3(0.06f, 0.1f, 0.06f), part.bounds.size);
            Assert.Equal(0.02f, part.vertices[0].x, 5);
        }

        [Fact]
        public void RotatorsTurnAtTheirSpeeds()
        {
            play.Do("set PieceFlottante RotateOnX false", "set PieceFlottante RotateOnZ false", "wait 0.02");
            Transform floating = Play.Object("PieceFlottante").transform;
            float y = floating.localEulerAngles.y, logo = Play.Object("Logo").transform.localEulerAngles.y;
            play.Do("wait 1");
            Assert.Equal(logo + 30f, Play.Object("Logo").transform.localEulerAngles.y, 1);
            Assert.Equal(52f, Play.Object("Engrenage").transform.localEulerAngles.z, 1);
            // Adding 360 before the modulo handles a wrap past zero: going from 355 to 10 degrees
            // gives (10 - 355 + 360) % 360 = 15.
            Assert.InRange((floating.localEulerAngles.y - y + 360) % 360, 9f, 21f);

            // While the piece is grabbed, its rotation must not change between frames.
            play.Do("set PieceFlottante IsGrabed true");
            Quaternion held = floating.rotation;
            play.Do("wait 0.5");
            Assert.Equal(held, floating.rotation);
            play.Touch("BoutonRedresser/Bouton");
            Assert.Equal(Vector3.zero, floating.rotation.eulerAngles);
            // Releasing it for 0.6 s lets it turn away from zero again, so the second touch shows
            // the reset works more than once.
            play.Do("set PieceFlottante IsGrabed false", "wait 0.6", "set PieceFlottante IsGrabed true");
            Assert.NotEqual(Vector3.zero, floating.rotation.eulerAngles);
            play.Touch("BoutonRedresser/Bouton");
            Assert.Equal(Vector3.zero, floating.rotation.eulerAngles);
        }

        [Fact]
        public void FollowersFaceAndTrackTheirTargets()
        {
            play.Do("send FaceBielleManivelle hideElements", "wait 0.5");
            Transform headset = Play.Object("Camera (eye)").transform;
            Transform label = Play.Object("Etiquette").transform;
            // Etiquette's forward axis points at the headset camera.
            Play.Near((headset.position - label.position).normalized, label.rotation * Vector3.forward);
            Transform plus = Play.Object("EtiquettePlus").transform;
            Vector3 toHeadset = (headset.position - plus.position).normalized;
            Play.Near(toHeadset, plus.rotation * Vector3.up);
            // inverser flips the facing axis, and axe X switches it from up to right.
            play.Do("set EtiquettePlus inverser true", "wait 0.02");
            Play.Near(-toHeadset, plus.rotation * Vector3.up);
            play.Do("set EtiquettePlus axe X", "wait 0.02");
            Play.Near(-toHeadset, plus.rotation * Vector3.right);

            Transform rod = Play.Object("Rod").transform, rodEnd = Play.Object("Rod/EndPart").transform;
            // LignePiston's local x tracks the rod end's world x.
            Assert.Equal(rodEnd.position.x, Play.Object("LignePiston").transform.localPosition.x, 4);
            // The rod's label sits at the rod's midpoint, raised by 0.03 in y.
            Play.Near((rod.position + rodEnd.position) / 2 + new Vector3(0, 0.03f, 0), Play.Object("EtiquetteBielle").transform.position);
            play.Do("wait 0.02");
            var line = Play.Get<LineRenderer>("LigneBielle");
            Assert.Equal(3, line.positionCount);
            Play.Near(rodEnd.position, line.GetPosition(2));
        }

        [Fact]
        public void ColourEffectsColourTheirObjects()
        {
            play.Do("wait 0.1");
            var orange = new Color(1f, 0.5f, 0f);
            // Only the green channel is compared, because it is 0.5 in orange and tells it apart
            // from the other colours used.
            Assert.Equal(orange.g, Play.Get<MeshRenderer>("Palette/Forme").sharedMaterial.GetColor("_EmissionColor").g);
            Assert.Equal(orange.g, Play.Get<UnityEngine.UI.Image>("Palette/Icone").color.g);
            Assert.Equal(orange.g, Play.Get<MeshRenderer>("Palette/Legende").sharedMaterial.GetColor("_FaceColor").g);
            Assert.Equal(orange.g, Play.Get<MeshRenderer>("Palette/Legende").sharedMaterial.GetColor("_GlowColor").g);
            Assert.Equal(0.5f, Play.Get<MeshRenderer>("Pastille").sharedMaterial.GetColor("_EmissionColor").b);
            Assert.Equal(0.7f, Play.Get<MeshRenderer>("TitreAccueil").sharedMaterial.GetColor("_FaceColor").g);

            // These objects are made at run time to check that colorChilds colours children added
            // under it, and that elementColor colours its own text.
            var card = new GameObject("Carte").AddComponent<colorChilds>();
            card.couleur = orange;
            var caption = new GameObject("Legende").AddComponent<TMPro.TextMeshProUGUI>();
            caption.transform.SetParent(card.transform);
            var back = new GameObject("Fond").AddComponent<MeshRenderer>();
            // The Standard shader gives the child renderer an _EmissionColor property to be set.
            back.sharedMaterial = new Material(Shader.Find("Standard"));
            back.transform.SetParent(card.transform);
            var label = new GameObject("Pancarte").AddComponent<TMPro.TextMeshProUGUI>();
            label.gameObject.AddComponent<elementColor>().couleur = orange;
            play.Do("wait 0.02");
            Assert.Equal(orange.g, caption.fontMaterial.GetColor("_FaceColor").g);
            Assert.Equal(orange.g, back.sharedMaterial.GetColor("_EmissionColor").g);
            Assert.Equal(orange.g, label.fontMaterial.GetColor("_GlowColor").g);

            Material body = Play.Get<MeshRenderer>("Controller_left/Model/body").sharedMaterial;
            Assert.Equal("TextureManette", body.mainTexture.name);
            Assert.True(body.IsKeywordEnabled("_EMISSION"));
            Assert.Equal(1.1f, body.GetColor("_EmissionColor").r, 5);

            // Starting low at MaxValue and high at 0 makes the first sample set both. 100 samples
            // of 0.02 s cover two seconds of the slider's pulse.
            float low = float.MaxValue, high = 0;
            for (int i = 0; i < 100; i++)
            {
                play.Do("wait 0.02");
                float power = Play.Get<MeshRenderer>("FaceCame/Slider").sharedMaterial.GetColor("_EmissionColor").b;
                low = System.Math.Min(low, power);
                high = System.Math.Max(high, power);
            }
            // The pulse swings between 1 and 1.2 in the blue channel.
            Assert.Equal(1f, low, 2);
            Assert.Equal(1.2f, high, 2);
        }

        [Fact]
        public void CrankRevealsOnEachShowAndPistonLineScrolls()
        {
            Material crank = Play.Get<Melmeria.Crankrod.CrankRod>("CrankRod").Mat_ManivelleMilieu;
            play.Do("send FaceBielleManivelle hideElements", "wait 0.02");
            // Right after hiding, the slice amount is just under 0.5. Half a second later it is
            // about 0.25, so it falls by about 0.5 per second and reaches 0 by the next check.
            Assert.InRange(crank.GetFloat("_SliceAmount"), 0.48f, 0.5f);
            play.Do("wait 0.5");
            Assert.InRange(crank.GetFloat("_SliceAmount"), 0.23f, 0.26f);
            play.Do("wait 0.6");
            Assert.Equal(0f, crank.GetFloat("_SliceAmount"));
            Material piston = Play.Get<MeshRenderer>("LignePiston").sharedMaterial;
            // The piston line's texture offset equals its world x, so the texture scrolls as the
            // line moves.
            Assert.Equal(Play.Object("LignePiston").transform.position.x, piston.GetTextureOffset("_MainTex").x, 3);
            // Turning the object off and on again restarts the reveal from about 0.5.
            Play.Object("BielleManivelle").SetActive(false);
            Play.Object("BielleManivelle").SetActive(true);
            play.Do("wait 0.02");
            Assert.InRange(crank.GetFloat("_SliceAmount"), 0.48f, 0.5f);
        }

        [Fact]
        public void ShowingAndHiding()
        {
            Assert.False(Play.Object("VisEcrou").activeSelf);
            Assert.False(Play.Object("MenuDemarrage").activeSelf);
            play.Do("key S", "wait 0.02");
            Assert.True(Play.Object("MenuDemarrage").activeSelf);

            play.Touch("CalqueCourbe/btn");
            // Touch runs 0.2 s of frames, so right after it the curve is still near zero scale.
            // After 1.5 s more it reaches full scale.
            Assert.InRange(Play.Object("Courbe").transform.localScale.x, 0f, 0.01f);
            play.Do("wait 1.5");
            Assert.Equal(1f, Play.Object("Courbe").transform.localScale.x, 3);
            play.Touch("CalqueCourbe/btn");
            play.Touch("CalqueCourbe/btn");
            Assert.Equal(Vector3.one, Play.Object("Courbe").transform.localScale);

            // About 1.1 s after the unlock, the light is off but the border is still shown. Half a
            // second later it is hidden with a y scale of 0.
            play.Do("send Verrou unlock BordureAvant", "wait 1.1");
            Assert.False(Play.Object("BordureAvant/Lumiere").activeSelf);
            Assert.True(Play.Object("BordureAvant").activeSelf);
            play.Do("wait 0.5");
            Assert.False(Play.Object("BordureAvant").activeSelf);
            Assert.Equal(0f, Play.Object("BordureAvant").transform.localScale.y);
        }
    }
}
