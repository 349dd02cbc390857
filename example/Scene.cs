using System.Reflection;
using Melmeria.Crankrod;
using Melmeria.Parts;
using Melmeria.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the scene in code, as the scene file would: objects, components, their serialized
    /// fields and the inspector's event links. Sizes are in metres.
    /// </summary>
    public static class Scene
    {
        public static void Build()
        {
            Host.Reset();
            rig();
            crankRodStation();
        }

        static void rig()
        {
            var manager = obj("GameManager", null).AddComponent<GameManager>();
            obj("Camera (eye)", null, 0, 1.6f, -1.2f);
            manager.Controllers = new[]
            {
                controller("left", -0.5f, SteamVR_TrackedObject.EIndex.Device1),
                controller("right", 0.5f, SteamVR_TrackedObject.EIndex.Device2)
            };
        }

        static SteamVR_TrackedObject controller(string side, float x, SteamVR_TrackedObject.EIndex index)
        {
            var hand = obj("Controller_" + side, null, x, 1.2f, -1.5f);
            var tracked = hand.AddComponent<SteamVR_TrackedObject>();
            tracked.index = index;
            hand.AddComponent<SteamVR_TrackedController>();
            var point = obj("CatchPoint", hand, 0, 0, 0.05f);
            collider(point, 0.02f);
            point.AddComponent<Rigidbody>();
            point.AddComponent<CatchMe>();
            renderer(obj("body", obj("Model", hand)), "ControllerBody");
            return tracked;
        }

        /// <summary>The crank-rod station, its inputs and its data panel, around (0, 1, 0).</summary>
        static void crankRodStation()
        {
            var station = obj("BielleManivelle", null, 0, 1, 0);
            var root = obj("CrankRod", station);
            var crankRod = root.AddComponent<CrankRod>();
            crankRod.Mat_ManivelleMilieu = material("ManivelleMilieu");
            crankRod.Mat_BielleMilieu = material("BielleMilieu");
            crankRod.Crank = part("Crank", root);
            crankRod.Rod = part("Rod", crankRod.Crank.gameObject);
            crankRod.Rod.ExternalAnchor = crankRod.Crank.EndPart;
            GameObject rodEnd = crankRod.Rod.EndPart.gameObject;
            rodEnd.tag = "Bielle";
            collider(rodEnd, 0.01f);
            rodEnd.AddComponent<Rigidbody>();

            var o = obj("O", root);
            var a = obj("A", root).AddComponent<MidPointBetweenObjects>();
            a.A = a.B = crankRod.Crank.EndPart.gameObject;
            var h = obj("H", root).AddComponent<AHFollower>();
            h.m_pointO = o;
            h.m_pointA = a.gameObject;

            var course = obj("Course", root, 0, -0.02f, 0).AddComponent<PlacementMinMax>();
            course.BielleManivelle = crankRod;
            course.Min = obj("Min", course.gameObject);
            course.Max = obj("Max", course.gameObject);
            course.GapSize = text("GapSize", course.gameObject, 0.2f, -0.02f, 0);

            crankRod.InputCrankLength = slider("InputCrankLength", station, -0.4f, -0.2f, -0.3f, 0.09f, 0, 0.162f, "Manivelle");
            crankRod.InputRodLength = slider("InputRodLength", station, -0.4f, -0.3f, -0.3f, 0.07333f, 0.1f, 0.343f, "Bielle");
            crankRod.InputCrankAngle = dial("InputCrankAngle", station, -0.05f, -0.2f, crankRod, Curseur_circulaire.BM.Manivelle);
            crankRod.InputRodAngle = dial("InputRodAngle", station, -0.05f, -0.3f, crankRod, Curseur_circulaire.BM.Bielle);

            var playPause = obj("BoutonPlayPause", station, 0.1f, -0.2f, -0.3f);
            collider(playPause, 0.03f);
            var play = playPause.AddComponent<BoutonPlayPause>();
            play.BM = crankRod;
            play.Play = obj("Play", playPause);
            play.Pause = obj("Pause", playPause);

            var mode = obj("Mode", station, 0.25f, -0.2f, -0.3f).AddComponent<modeBielleManivelleScara>();
            mode.BM = crankRod;
            obj("Bielle Manivelle", mode.gameObject);
            obj("Scara", mode.gameObject);
            var scara = button("BoutonScara", station, 0.25f, -0.3f, -0.3f);
            scara.OnActive.AddListener(mode.setScara);
            scara.OnReset.AddListener(mode.setBielleManivelle);

            var angles = obj("Angles", station, 0.4f, 0, 0);
            foreach (var (name, type) in new[] { ("RepresentationAngleO", Image_FillAmount.type.Manivelle), ("RepresentationAngleA", Image_FillAmount.type.Bielle), ("RepresentationAngleTroisieme", Image_FillAmount.type.Troisieme) })
            {
                var gauge = obj(name, angles);
                gauge.AddComponent<Image>();
                var fill = gauge.AddComponent<Image_FillAmount>();
                fill.BielleManivelle = crankRod;
                fill.BM = type;
            }

            crankRod.DataInterface = dataPanel(station, crankRod);
            equations(station, crankRod);
        }

        static CrankRodPart part(string name, GameObject parent)
        {
            var o = obj(name, parent);
            var part = o.AddComponent<CrankRodPart>();
            part.Anchor = obj("Anchor", o).transform;
            part.MiddlePart = obj("Box", o).AddComponent<Box>();
            part.EndPart = obj("EndPart", o).transform;
            part.MiddlePartHeight = 10;
            part.MiddlePartWidth = 20;
            part.OffsetFromPivot = 10;
            part.OffsetFromEnd = 5;
            return part;
        }

        static SliderLineaire slider(string name, GameObject parent, float x, float y, float z, float position, float min, float max, string label)
        {
            var o = obj(name, parent, x, y, z);
            var slider = o.AddComponent<SliderLineaire>();
            slider.MinValueOut = min;
            slider.MaxValueOut = max;
            slider.txt_Avant = label;
            slider.txt_Apres = "mm";
            var handle = obj("Slider", o, position, 0, 0.0075f);
            handle.tag = "Slidable";
            collider(handle, 0.02f);
            renderer(handle, "Slider");
            text("texte", o, 0.08f, 0.03f, 0);
            return slider;
        }

        static Curseur_circulaire dial(string name, GameObject parent, float x, float y, CrankRod crankRod, Curseur_circulaire.BM which)
        {
            var o = obj(name, parent, x, y, -0.3f);
            var dial = o.AddComponent<Curseur_circulaire>();
            dial.BielleManivelle = crankRod;
            dial.BMchoix = which;
            dial.Btn = obj("Btn", o);
            dial.Btn.tag = "Rotable";
            collider(dial.Btn, 0.03f);
            dial.Curseur = obj("Curseur", o);
            dial.Curseur.AddComponent<Image>();
            text("texte", o, 0, 0.04f, 0);
            return dial;
        }

        /// <summary>The graph, the table and its degrees/radians switch.</summary>
        static GameObject dataPanel(GameObject station, CrankRod crankRod)
        {
            var data = obj("DataInterface", station, 0, 0.4f, 0.3f);
            data.AddComponent<Kinematic>().CrankRod = crankRod;
            var line = data.AddComponent<Line>();
            line.lineToShow = LineType.All;
            line.MovementLine = obj("MovementLine", data).AddComponent<LineRenderer>();
            line.SpeedLine = obj("SpeedLine", data).AddComponent<LineRenderer>();
            line.AccelerationLine = obj("AccelerationLine", data).AddComponent<LineRenderer>();

            var sheet = data.AddComponent<SpreadSheet>();
            sheet.Tableau = obj("Tableau", data, 0, -0.2f, 0);
            foreach (string column in new[] { "Temps", "Theta", "Beta", "Alpha", "Mouvement", "Vitesse", "Acceleration" })
            {
                var o = obj(column, sheet.Tableau);
                for (int row = 0; row < 11; row++)
                    text("Row" + row, o);
            }
            sheet.AngleValueText = text("AngleValue", data, 0, -0.15f, 0);

            var unit = calque("BoutonAngles", data, 0.5f, -0.15f, 0);
            var switcher = obj("SwitchAngles", data).AddComponent<switchAngles>();
            switcher.DataTable = sheet;
            switcher.btn = unit.transform.Find("btn").gameObject;
            switcher.texte = sheet.AngleValueText.gameObject;
            return data;
        }

        static void equations(GameObject station, CrankRod crankRod)
        {
            var panel = obj("Equations", station, 0, 0.7f, 0.3f);
            var equations = panel.AddComponent<Equations>();
            equations.BM = crankRod;
            foreach (FieldInfo f in typeof(Equations).GetFields())
                if (f.FieldType == typeof(TextMeshPro))
                    f.SetValue(equations, text(f.Name, panel));
        }

        /// <summary>A Bouton with its quad beside it, under one parent.</summary>
        static Bouton button(string name, GameObject parent, float x, float y, float z)
        {
            var o = obj(name, parent, x, y, z);
            var b = obj("Bouton", o);
            renderer(b, "Bouton");
            collider(b, 0.03f);
            var bouton = b.AddComponent<Bouton>();
            renderer(obj("Quad", o), "BoutonQuad");
            field(bouton, "BaseColor", new Color(0.2f, 0.6f, 1f));
            field(bouton, "ActiveColor", new Color(0.1f, 1f, 0.45f));
            return bouton;
        }

        /// <summary>A BoutonSurCalque with its btn (touched through BtnProxyTrigger) and its quad.</summary>
        static BoutonSurCalque calque(string name, GameObject parent, float x, float y, float z)
        {
            var o = obj(name, parent, x, y, z);
            var calque = o.AddComponent<BoutonSurCalque>();
            calque.originalColor = new Color(0.2f, 0.6f, 1f);
            var btn = obj("btn", o);
            renderer(btn, "Calque");
            collider(btn, 0.03f);
            btn.AddComponent<BtnProxyTrigger>();
            renderer(obj("Quad", o), "CalqueQuad");
            return calque;
        }

        static GameObject obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
        {
            var o = new GameObject(name);
            if (parent != null)
                o.transform.SetParent(parent.transform);
            o.transform.localRotation = Quaternion.identity;
            o.transform.localScale = Vector3.one;
            o.transform.localPosition = new Vector3(x, y, z);
            return o;
        }

        static TextMeshPro text(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
        {
            var t = obj(name, parent, x, y, z).AddComponent<TextMeshPro>();
            t.GetComponent<MeshRenderer>().sharedMaterial = material("TextMaterial");
            return t;
        }

        static BoxCollider collider(GameObject o, float size)
        {
            var c = o.AddComponent<BoxCollider>();
            c.size = Vector3.one * size;
            return c;
        }

        static MeshRenderer renderer(GameObject o, string materialName)
        {
            var r = o.AddComponent<MeshRenderer>();
            r.sharedMaterial = material(materialName);
            return r;
        }

        static Material material(string name)
        {
            return new Material(Shader.Find("Standard")) { name = name };
        }

        /// <summary>Sets a private serialized field, as the inspector does.</summary>
        static void field(object target, string name, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new System.ArgumentException(name);
        }
    }
}
