/*
 * Drives the crank-and-rod scene through the Play helper and checks that the crank, rod, sliders,
 * dials, graph, data table and equation panels agree. Each test sends scripted commands such as
 * hand moves, trigger presses, property sets and waits, then reads positions, texts and table
 * values. The same figures recur across the tests: a 90 mm crank on a 210 mm rod turning at 120°
 * per second, which keeps the piston between 120 and 300 mm. The table steps the crank by 36° per
 * row, so row 5 is half a turn and row 10 a full turn.
 */
using Melmeria.Crankrod;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CrankRodTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so these fields and the constructor below
        /// are set up again before each one.
        /// </summary>
        readonly Play play = new Play();
        readonly CrankRod crankRod = Play.Get<CrankRod>("CrankRod");

        public CrankRodTests()
        {
            // Every test starts after this command and a 0.1 s wait, so the waits inside a test
            // count from that point.
            play.Do("send FaceBielleManivelle hideElements", "wait 0.1");
        }

        [Fact]
        public void TableHasThePistonAtBothDeadCentres()
        {
            var kinematic = Play.Get<Kinematic>("DataInterface");
            kinematic.UpdateTables(DataUpdateType.SpreadSheet);
            // Row 0 holds L + R = 210 + 90 = 300 mm, and row 5, half a turn later, holds L − R =
            // 120 mm; the time there is 180° / 120° per second = 1.5 s.
            Assert.Equal(300f, kinematic.GetMovementTableValueAt(0), 3);
            Assert.Equal(120f, kinematic.GetMovementTableValueAt(5), 3);
            Assert.Equal(1.5f, kinematic.GetTimeTableValueAt(5), 4);
            // Row 10 is a full turn, where the acceleration is expected near −563.98, checked to
            // one decimal.
            Assert.Equal(-563.98f, kinematic.GetAccelerationTableValueAt(10), 1);
        }

        [Fact]
        public void CrankTurnsByItselfWithTheRodOnItsPin()
        {
            float start = crankRod.CrankAngle;
            play.Do("wait 1");
            // One second of automatic rotation adds 120° to the crank angle.
            Assert.Equal(start + 120, crankRod.CrankAngle, 1);
            Transform rodEnd = crankRod.Rod.EndPart;
            // The rod's root is expected on the crank's end pin, 5 mm higher on y.
            Play.Near(crankRod.Crank.EndPart.position + new Vector3(0, 0.005f, 0), crankRod.Rod.transform.position);
            Assert.Equal(0f, rodEnd.position.z, 3);
            // The rod end stays on z = 0, 0.21 m from the rod's root, which is the rod length.
            Assert.Equal(0.21f, (rodEnd.position - crankRod.Rod.transform.position).magnitude, 3);
            // Both middle meshes are 15 mm shorter than their part: 0.09 − 0.015 = 0.075 for the
            // crank and 0.21 − 0.015 = 0.195 for the rod.
            Assert.Equal(0.075f, crankRod.Crank.MiddlePart.GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 4);
            Assert.Equal(0.195f, crankRod.Rod.MiddlePart.GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 4);
        }

        /// <summary>The hand drags the crank's length slider 3 cm to the left.</summary>
        void shortenTheCrank()
        {
            // Trigger on grabs the slider, the −0.03 x move drags it and trigger off lets go; from
            // the 90 mm start this leaves a 60 mm crank.
            play.Do("hand right to InputCrankLength/Slider", "wait 0.1", "trigger right on", "hand right by -0.03 0 0", "wait 0.1", "trigger right off", "wait 0.1");
        }

        [Fact]
        public void DraggingTheSliderSetsTheCrankLength()
        {
            // The right hand first goes to the rod slider and is pulled 0.4 back on z, without
            // pressing its trigger, before the crank is shortened.
            play.Do("hand right to InputRodLength/Slider", "wait 0.1", "hand right by 0 0 -0.4", "wait 0.1");
            shortenTheCrank();
            Assert.Equal(0.06f, crankRod.CrankLength, 4);
            Assert.Equal("Manivelle 60 mm", Play.Text("InputCrankLength/texte"));
            // With a 60 mm crank the middle mesh is 0.06 − 0.015 = 0.045 wide.
            Assert.Equal(0.045f, crankRod.Crank.MiddlePart.GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 4);
            // The stroke markers lie 0.247 − 0.127 = 0.12 m apart, twice the crank length, and the
            // gap label shows the same 120 mm.
            Assert.Equal(0.127f, Play.Object("Course/Min").transform.localPosition.x, 4);
            Assert.Equal(0.247f, Play.Object("Course/Max").transform.localPosition.x, 4);
            Assert.EndsWith(" mm", Play.Text("GapSize"));
            Assert.Equal(120f, float.Parse(Play.Text("GapSize").Replace(" mm", "")), 3);
        }

        [Fact]
        public void DialsSetTheAnglesWithoutAutomaticRotationAndPlayPauseStopsTheTurning()
        {
            // With automatic rotation off, only the dial sets the crank angle, so the 45° turn
            // reads back exactly.
            play.Do("set CrankRod IsRotationAutomatic false");
            play.Turn("InputCrankAngle/Btn", 45);
            play.Do("wait 0.1");
            Assert.Equal(45f, crankRod.CrankAngle);
            Assert.Equal("Angle : 45°", Play.Text("InputCrankAngle/texte"));

            // This touch frees the rod so its own dial can turn it, while the crank must stay at
            // 45°.
            play.Touch("BoutonScara/Bouton");
            Assert.False(crankRod.IsRodConstrained);
            play.Turn("InputRodAngle/Btn", 30, "left");
            play.Do("wait 0.1");
            Assert.Equal(30f, crankRod.RodAngle);
            Assert.Equal(45f, crankRod.CrankAngle);

            // Touching the button again turns automatic rotation back on, which the play/pause
            // checks below rely on.
            play.Touch("BoutonScara/Bouton");
            Assert.True(crankRod.IsRotationAutomatic);
            // Pausing freezes the crank and shows the play icon; after resuming, half a second at
            // 120° per second adds about 60°, and the range allows up to 90°.
            play.Touch("BoutonPlayPause");
            float stopped = crankRod.CrankAngle;
            play.Do("wait 0.5");
            Assert.Equal(stopped, crankRod.CrankAngle);
            Assert.True(Play.Object("BoutonPlayPause/Play").activeSelf);
            play.Touch("BoutonPlayPause");
            play.Do("wait 0.5");
            Assert.InRange(crankRod.CrankAngle - stopped, 60f, 90f);
        }

        [Fact]
        public void RodSliderStopsFiftyMillimetresAboveTheLongestCrank()
        {
            // The crank slider is pushed far right and the rod slider far left, so each ends at
            // its limit: a 160 mm crank and a rod 50 mm longer, at 210 mm.
            play.Do("hand right to InputCrankLength/Slider", "wait 0.1", "trigger right on", "hand right by 0.2 0 0", "wait 0.1", "trigger right off", "hand right by 0 0 -0.4",
                "hand left to InputRodLength/Slider", "wait 0.1", "trigger left on", "hand left by -0.3 0 0", "wait 0.1", "trigger left off", "wait 0.1");
            Assert.Equal(0.16f, crankRod.CrankLength, 4);
            Assert.Equal(0.21f, crankRod.RodLength, 4);
            // At these limits the rod end must still have a real position.
            Assert.False(float.IsNaN(crankRod.Rod.EndPart.position.x));

            // After the rod slider's MinValueOut changes, the rod length must update within 0.04 s
            // and the rod angle must not become NaN.
            play.Do("set InputRodLength MinValueOut 0.05", "wait 0.04");
            Assert.Equal(0.18f, crankRod.RodLength, 4);
            Assert.False(float.IsNaN(crankRod.RodAngle));
        }

        [Fact]
        public void GraphIsRedrawnWhenTheLengthChanges()
        {
            var line = Play.Get<LineRenderer>("MovementLine");
            var kinematic = Play.Get<Kinematic>("DataInterface");
            // The line holds LinePoints + 1 points, running from x = 0 to x = 1.
            Assert.Equal(kinematic.LinePoints + 1, line.positionCount);
            // Each y is the value divided by (max + |min|) / 0.5, so the first point is 300 / (420
            // / 0.5) = 300 / 840 ≈ 0.357.
            Assert.Equal(300f / ((300 + 120) / 0.5f), line.GetPosition(0).y, 3);
            Assert.Equal(1f, line.GetPosition(line.positionCount - 1).x, 4);
            shortenTheCrank();
            // With the 60 mm crank the same rule gives 250 / (380 / 0.5) = 250 / 760 ≈ 0.329, so
            // the line was redrawn without a manual update.
            Assert.Equal(250f / ((250 + 130) / 0.5f), line.GetPosition(0).y, 3);
            kinematic.UpdateTables(DataUpdateType.Line);
            // The speed line follows the same rule at point 10 once the tables are refreshed for
            // the line.
            Assert.Equal(kinematic.GetSpeedTableValueAt(10) / ((kinematic.GetMaxSpeed() + Mathf.Abs(kinematic.GetMinSpeed())) / 0.5f), Play.Get<LineRenderer>("SpeedLine").GetPosition(10).y, 4);
        }

        [Fact]
        public void TableSwitchesBetweenDegreesAndRadians()
        {
            Assert.Equal("300", Play.Text("Tableau/Mouvement/Row0"));
            Assert.Equal("120", Play.Text("Tableau/Mouvement/Row5"));
            Assert.Equal("1.5", Play.Text("Tableau/Temps/Row5"));
            // Row 1 is 36° after row 0; in radians that is 0.628, shown as 0.6.
            Assert.Equal("36", Play.Text("Tableau/Theta/Row1"));
            play.Touch("BoutonAngles/btn");
            Assert.Equal("angles (Rad)", Play.Text("AngleValue"));
            // Radian mode also lights the button's quad orange.
            Assert.Equal(new Color(1f, 0.6f, 0.2f), Play.Get<MeshRenderer>("BoutonAngles/Quad").sharedMaterial.GetColor("_EmissionColor"));
            Assert.Equal("0.6", Play.Text("Tableau/Theta/Row1"));
            play.Touch("BoutonAngles/btn");
            Assert.Equal("angles (Deg)", Play.Text("AngleValue"));
            Assert.Equal("36", Play.Text("Tableau/Theta/Row1"));
        }

        [Fact]
        public void EquationsShowTheCurrentValues()
        {
            play.Do("set CrankRod IsRotationAutomatic false");
            play.Turn("InputCrankAngle/Btn", 30);
            Assert.StartsWith("R = ||OA|| = 90 ", Play.Text("BaseVariableDeclaration"));
            Assert.EndsWith("L = ||AB|| = 210.00", Play.Text("BaseVariableDeclaration"));
            // At 30°, ||AH|| = R·sin 30° = 90 × 0.5 = 45.
            Assert.Equal("||AH|| =  45.00", Play.Text("DynamicEquation_AH"));
            // The speed is −R times the angular speed, 120° per second ≈ 2.09 rad/s, times terms
            // in the crank angle, 30° ≈ 0.52 rad.
            Assert.StartsWith("Vp = -90.00 x 2.09(sin(0.52)", Play.Text("DynamicEquation_VitessePiston"));
            Assert.EndsWith("= -129.23 mm/s", Play.Text("DynamicEquation_VitessePiston"));
            Assert.EndsWith("= -426.49 mm/s²", Play.Text("DynamicEquation_AccelerationPiston"));
        }

        [Fact]
        public void PanelAndTableAgreeWithTheRodAtTheSameCrankAngle()
        {
            play.Do("set CrankRod IsRotationAutomatic false", "set InputCrankAngle limiteDAngle 1");
            // 72° is two 36° steps, so it lines up with table row 2.
            play.Turn("InputCrankAngle/Btn", 72);
            Assert.Equal("72", Play.Text("Tableau/Theta/Row2"));
            Vector3 rod = crankRod.Rod.EndPart.position - crankRod.Rod.transform.position;
            // Beta comes from the rod's own geometry, as the angle between the rod and the x axis
            // with signs dropped.
            float beta = System.MathF.Atan2(Mathf.Abs(rod.z), Mathf.Abs(rod.x)) * Mathf.Rad2Deg;
            // The table's beta must lie within 1° of it and the panel's cos β within 0.01.
            Assert.InRange(float.Parse(Play.Text("Tableau/Beta/Row2")) - beta, -1f, 1f);
            Assert.InRange(Last("DynamicEquation_CosBeta") - Mathf.Cos(beta * Mathf.Deg2Rad), -0.01f, 0.01f);

            var kinematic = Play.Get<Kinematic>("DataInterface");
            kinematic.UpdateTables(DataUpdateType.SpreadSheet);
            // After the spreadsheet refresh, the panel's speed and acceleration must match row 2
            // within 0.5.
            Assert.InRange(Last("DynamicEquation_VitessePiston") - kinematic.GetSpeedTableValueAt(2), -0.5f, 0.5f);
            Assert.InRange(Last("DynamicEquation_AccelerationPiston") - kinematic.GetAccelerationTableValueAt(2), -0.5f, 0.5f);
        }

        /// <summary>The value after a panel's last "= ", its unit left out.</summary>
        static float Last(string path)
        {
            string text = Play.Text(path);
            // Cuts after the last "= " and keeps the text up to the first space, so "= -129.23
            // mm/s" yields −129.23.
            return float.Parse(text.Substring(text.LastIndexOf("= ") + 2).Split(' ')[0]);
        }

        [Fact]
        public void DialTurnedBackPastZeroWrapsByAWholeTurn()
        {
            play.Do("set CrankRod IsRotationAutomatic false");
            play.Turn("InputCrankAngle/Btn", -10);
            // Turning 10° back from 0 wraps to 360 − 10 = 350.
            Assert.Equal(350f, crankRod.CrankAngle);
        }

        [Fact]
        public void GaugesFollowTheAnglesAndHSitsUnderA()
        {
            play.Do("set CrankRod IsRotationAutomatic false");
            play.Turn("InputCrankAngle/Btn", 60);
            var o = Play.Get<Image>("RepresentationAngleO");
            var a = Play.Get<Image>("RepresentationAngleA");
            // At 60° the O gauge fills 60/360 − 0.01 ≈ 0.157, A fills |180 − rod angle| / 360, and
            // the third gauge takes what is left of 0.5, since the triangle's angles add to 180°.
            Assert.Equal(60f / 360 - 0.01f, o.fillAmount, 4);
            Assert.Equal(Mathf.Abs(180 - crankRod.RodAngle) / 360, a.fillAmount, 4);
            Assert.Equal(0.5f - o.fillAmount - a.fillAmount, Play.Get<Image>("RepresentationAngleTroisieme").fillAmount, 4);
            Vector3 pointA = Play.Object("CrankRod/A").transform.localPosition;
            // A is the crank tip: 0.09·cos 60° = 0.045 and −0.09·sin 60° ≈ −0.0779, and H sits
            // straight under it on the x axis.
            Play.Near(new Vector3(0.045f, 0, -0.0779f), pointA);
            Play.Near(new Vector3(pointA.x, 0, 0), Play.Object("CrankRod/H").transform.localPosition);
        }
    }
}
