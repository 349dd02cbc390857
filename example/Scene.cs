/*
 * Creates the whole test scene in code after Host.Reset: the VR rig, the crank-rod, screw-nut and
 * cam stations, and the lockable cube whose faces point at them. It also makes the exercise
 * manager with its two exercises, a free crank-rod exercise and a welcome area full of interface
 * pieces. Small helpers (obj, text, collider, renderer, material, button, calque) make each
 * GameObject at a local position and attach components and fresh materials, while field sets
 * members by reflection. Build's order matters: later parts read components made earlier, by
 * reference or by name through Commands.Find.
 */
using System.Collections.Generic;
using System.Reflection;
using Melmeria;
using Melmeria.Crankrod;
using Melmeria.Exercices;
using Melmeria.Exercices.Quiz;
using Melmeria.Parts;
using Melmeria.ScrewNut;
using Melmeria.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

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
            // Host.Reset comes before any object is made. rig then runs before the rest because
            // interfaceArea and the dress setup below find 'Camera (eye)' and 'Controller_left' by
            // name, and Find throws if no object matches.
            Host.Reset();
            rig();
            // Both stations are built before the cube so the faces and exercises can link to them;
            // each returns its main component, whose parent object is the station root.
            CrankRod crankRod = crankRodStation();
            ScrewNut screwNut = screwNutStation();
            // The cam station is only an object with a renderer, flagged with isActiveOnStart
            // false like the other two station roots.
            var came = obj("Came", null, -2, 1, 1.2f);
            came.AddComponent<StateOnStart>().isActiveOnStart = false;
            renderer(came, "Came");

            // The cube sits at (-2, 1, 0) with its four faces 0.16 m out along x and z, one per
            // system, the inactive one included.
            var cube = obj("Cube", null, -2, 1, 0);
            var faceBM = face("FaceBielleManivelle", cube, 0, -0.16f, FaceUnlock.systemes.BielleManivelle);
            var faceVE = face("FaceVisEcrous", cube, 0.16f, 0, FaceUnlock.systemes.VisEcrous);
            face("FaceCame", cube, -0.16f, 0, FaceUnlock.systemes.Came);
            face("FaceInnactive", cube, 0, 0.16f, FaceUnlock.systemes.Innactive);
            // GetComponentsInChildren finds the four FaceUnlock just made, so every face, whatever
            // its own system, gets the same three station roots: crankRod's parent is
            // 'BielleManivelle' and screwNut's is 'VisEcrou'.
            foreach (FaceUnlock f in cube.GetComponentsInChildren<FaceUnlock>())
            {
                f.BielleManivelle = crankRod.transform.parent.gameObject;
                f.VisEcrous = screwNut.transform.parent.gameObject;
                f.Came = came;
            }

            // Exercises go into the manager's list crank-rod first; the free crank-rod exercise is
            // built separately and not added to that list.
            var manager = obj("ExercicesManager", null).AddComponent<ExercicesManager>();
            manager.Exercices.Add(crankRodExercise(crankRod, faceBM));
            manager.Exercices.Add(screwNutExercise(screwNut, faceVE));
            freeExercise(crankRod);
            // crankRodHelpers reads the rod, its end and a crank material, so it has to follow
            // crankRodStation.
            crankRodHelpers(crankRod);
            lockTop(cube);
            interfaceArea(obj("Interface", null, 4, 1, 0));
            var dress = obj("Habillage", null).AddComponent<GaldeVoController>();
            dress.controller = Commands.Find("Controller_left");
            dress.texture = new Texture2D(128, 128) { name = "TextureManette" };
        }

        /// <summary>The piston's line, a label over the rod, a line along it and the crank's reveal.</summary>
        static void crankRodHelpers(CrankRod crankRod)
        {
            // Every link here reads objects that crankRodStation made through part(): the crank,
            // the rod and the rod's end, plus the crank material. The piston line hangs 1 cm below
            // the CrankRod root.
            var piston = obj("LignePiston", crankRod.gameObject, 0, -0.01f, 0);
            piston.AddComponent<grabPosX>().objectToGrabX = crankRod.Rod.EndPart;
            renderer(piston, "LignePiston");
            piston.AddComponent<LignePiston>();
            var label = obj("EtiquetteBielle", crankRod.gameObject).AddComponent<MidPointBetweenObjects>();
            label.A = crankRod.Rod.gameObject;
            label.B = crankRod.Rod.EndPart.gameObject;
            label.offset = new Vector3(0, 0.03f, 0);
            var line = obj("LigneBielle", crankRod.gameObject);
            line.AddComponent<LineRenderer>();
            line.AddComponent<LineBetweenPoint>().Point = new[] { crankRod.Crank.gameObject, crankRod.Rod.gameObject, crankRod.Rod.EndPart.gameObject };
            var reveal = crankRod.gameObject.AddComponent<apparitionCrankRod>();
            reveal.CrankRodSTD = crankRod.Mat_ManivelleMilieu;
        }

        /// <summary>The lock on the cube's top: four borders, each with a light.</summary>
        static void lockTop(GameObject cube)
        {
            // The lock sits at y 0.16 on the cube, as far out as the side faces, and its four
            // borders lie 0.15 from its centre along x and z.
            var top = obj("Verrou", cube, 0, 0.16f, 0).AddComponent<TOP_verrou_ctrl>();
            // Local function closing over top, so each border is parented to the lock and gets a
            // 'Lumiere' child with its own renderer and material.
            GameObject border(string name, float x, float z)
            {
                var o = obj(name, top.gameObject, x, 0, z);
                renderer(o, "Bordure");
                renderer(obj("Lumiere", o), "BordureLumiere");
                return o;
            }
            top.bordureFront = border("BordureAvant", 0, -0.15f);
            top.bordureBack = border("BordureArriere", 0, 0.15f);
            top.bordureLeft = border("BordureGauche", -0.15f, 0);
            top.bordureRight = border("BordureDroite", 0.15f, 0);
        }

        /// <summary>
        /// The welcome area around (4, 1, 0): panels and buttons, narration, the video panel, the
        /// generated meshes and the small scene helpers.
        /// </summary>
        static void interfaceArea(GameObject area)
        {
            // Found by name, so rig must already have made the camera; both look-at labels below
            // turn toward this transform.
            Transform headset = Commands.Find("Camera (eye)").transform;
            var panel = holoPanel("PanneauHolo", area, 0, 0).AddComponent<InterfaceManager>();
            // transform.Find looks only at direct children, and holoPanel creates the background
            // child under exactly this name.
            panel.MaterialToChange = panel.transform.Find("Interface_Holographique_BACKGROUND").gameObject;

            var group = holoPanel("Onglets", area, 0, 0.5f).AddComponent<InterfaceGroup>();
            // The background's MeshRenderer comes from holoPanel's renderer call, so it exists
            // here, and MaterialToChange is its object.
            group.Background = group.transform.Find("Interface_Holographique_BACKGROUND").GetComponent<MeshRenderer>();
            group.MaterialToChange = group.Background.gameObject;
            // Tabs are numbered 1 and 2: Onglet1 and TextureOnglet1 land at index 0 of their
            // lists. TabTrigger1 sits at x -0.1 and TabTrigger2 at x 0.1, both 0.6 up, each giving
            // the group its own number.
            for (int i = 1; i <= 2; i++)
            {
                group.Tabs.Add(obj("Onglet" + i, group.gameObject));
                group.TabsTexture.Add(new Texture2D(256, 128) { name = "TextureOnglet" + i });
                var tab = obj("TabTrigger" + i, area, i == 1 ? -0.1f : 0.1f, 0.6f, 0);
                collider(tab, 0.03f);
                var trigger = tab.AddComponent<TabTrigger>();
                trigger.LinkedGroup = group;
                trigger.TabToActive = i;
            }

            // The curve switch has AutoReset on. The shown curve starts inactive in its On list,
            // and a hidden-curve object 5 cm further along z sits in its Off list.
            var curve = calque("CalqueCourbe", area, 0.5f, 0, 0);
            curve.AutoReset = true;
            var shown = obj("Courbe", area, 0.5f, 0.2f, 0);
            renderer(shown, "Courbe");
            shown.AddComponent<apparitionSurcalque>();
            shown.SetActive(false);
            curve.On.Add(shown);
            curve.Off.Add(obj("CourbeMasquee", area, 0.5f, 0.2f, 0.05f));

            // text returns the TextMeshPro, so .gameObject is used to add WriteText beside it; the
            // start buttons start inactive and are listed for it to activate.
            var welcome = text("Bienvenue", area, 0, 1, 0.3f).gameObject.AddComponent<WriteText>();
            welcome.XmlFileToRead = "Bienvenue.txt";
            welcome.voiceRate = 1;
            welcome.volumeVoice = 80;
            var start = obj("BoutonsAccueil", area, 0, 0.85f, 0.3f);
            start.SetActive(false);
            welcome.ActivateElements.Add(start);

            var narrator = obj("Narrateur", area, 1, 0, 0).AddComponent<TTSpeach>();
            // Each lambda captures narrator and reads its intro or bielleManivelle field when the
            // button fires, not when the listener is added. The 0.5 argument turns auto-reset on
            // for these buttons.
            button("BoutonIntro", area, 0.8f, -0.3f, 0, 0.5f).OnActive.AddListener(() => narrator.speak(narrator.intro));
            button("BoutonExercice", area, 1f, -0.3f, 0, 0.5f).OnActive.AddListener(() => narrator.speak(narrator.bielleManivelle));
            button("BoutonStop", area, 1.2f, -0.3f, 0, 0.5f).OnActive.AddListener(narrator.stop);

            var video = obj("Video", area, 0, 1.5f, 0.5f);
            // The clip is built in code with 100 frames, and the animation's frame marks 40 and 90
            // both fall inside it.
            video.AddComponent<VideoPlayer>().clip = new VideoClip { name = "AnimationInterface", width = 512, height = 256, frameCount = 100 };
            var animation = video.AddComponent<UI_AnimationTexture>();
            animation.delay = 1;
            animation.frameFinOuverture = 40;
            animation.frameFinFermeture = 90;
            video.GetComponent<MeshRenderer>().sharedMaterial = material("Video");

            var box = obj("BoxGenerator", area, 0, -0.6f, 0).AddComponent<BoxGenerator>();
            box.Mat = material("Boite");
            box.Length = 0.2f;
            box.Width = box.Height = 0.05f;
            var tubeGenerator = obj("TubeGenerator", area, 0.5f, -0.6f, 0).AddComponent<TubeGenerator>();
            tubeGenerator.Mat = material("Tube");
            tubeGenerator.InnerBottomRadius = 1.2f;
            // Of the three mesh pieces only the tube is drawn here: its radii and height are set
            // first, then Draw runs once.
            var tube = obj("Tube", area, 1, -0.6f, 0).AddComponent<Tube>();
            tube.Mat = material("Tube");
            tube.SetRadius(0.02f, 0.03f);
            tube.Height = 0.1f;
            tube.Draw();

            var logo = obj("Logo", area, -0.5f, 0.5f, 0).AddComponent<AutoRotate>();
            logo.Speed = 30;
            logo.RotateOnX = logo.RotateOnZ = false;
            obj("Engrenage", area, -0.5f, 0, 0).AddComponent<Rotate_auto>().angleSelection = Rotate_auto.angle.z;
            // Set up like a tray piece from piece(): Grabbable tag, InteractiblePart, a 3 cm
            // collider and a Rigidbody, plus randomRotation, whose ResetRotation the straighten
            // button calls.
            var floating = obj("PieceFlottante", area, -0.5f, -0.3f, 0);
            floating.tag = "Grabbable";
            floating.AddComponent<InteractiblePart>();
            collider(floating, 0.03f);
            floating.AddComponent<Rigidbody>();
            var spin = floating.AddComponent<randomRotation>();
            button("BoutonRedresser", area, -0.8f, -0.3f, 0, 0.5f).OnActive.AddListener(spin.ResetRotation);

            obj("Etiquette", area, -0.5f, 1, 0).AddComponent<lookAt>().objectToLook = headset;
            var plus = obj("EtiquettePlus", area, -0.3f, 1, 0).AddComponent<LookAtPlus>();
            plus.objectToLook = headset;
            plus.axe = LookAtPlus.axis.Y;

            // The palette gets one child of each kind, a mesh renderer, a UI Image and a
            // TextMeshPro, under colorChilds; the dot and the title carry their own colour
            // components instead.
            var palette = obj("Palette", area, 1.5f, 0, 0).AddComponent<colorChilds>();
            palette.couleur = new Color(1f, 0.5f, 0f);
            renderer(obj("Forme", palette.gameObject), "Forme");
            obj("Icone", palette.gameObject).AddComponent<Image>();
            text("Legende", palette.gameObject);
            var dot = obj("Pastille", area, 1.5f, 0.3f, 0);
            renderer(dot, "Pastille");
            dot.AddComponent<elementColor>().couleur = new Color(0f, 1f, 0.5f);
            text("TitreAccueil", area, 0, 1.2f, 0.3f).gameObject.AddComponent<textColorChange>().couleur = new Color(0.3f, 0.7f, 1f);

            // The start menu starts inactive, and waitStart keeps a reference to it.
            var menu = obj("MenuDemarrage", area, 0, 1.4f, 0.3f);
            menu.SetActive(false);
            obj("Attente", area).AddComponent<waitStart>().ui = menu;
        }

        /// <summary>A holographic panel lying flat: four edge colliders and its background.</summary>
        static GameObject holoPanel(string name, GameObject parent, float x, float y)
        {
            var o = obj(name, parent, x, y, 0);
            for (int i = 0; i < 4; i++)
                o.AddComponent<BoxCollider>();
            var background = obj("Interface_Holographique_BACKGROUND", o);
            // material() makes a new material for this background, so setting its emission colour
            // changes no other panel.
            background.transform.localScale = new Vector3(0.04f, 1, 0.02f);
            renderer(background, "Holo").sharedMaterial.SetColor("_EmissionColor", new Color(0.2f, 0.5f, 1f));
            return o;
        }

        /// <summary>A face of the cube with its slider lock, starting at the top.</summary>
        static FaceUnlock face(string name, GameObject cube, float x, float z, FaceUnlock.systemes system)
        {
            var o = obj(name, cube, x, 0, z);
            // The face is scaled to 0.25, so the slider's local 0.618 is 0.618 x 0.25 = 0.1545 m
            // above the face centre in cube space. The slider background's 0.309 is half that,
            // 0.07725 m.
            o.transform.localScale = Vector3.one * 0.25f;
            var face = o.AddComponent<FaceUnlock>();
            face.SystemeMecanique = system;
            face.sliderBG = obj("SliderBG", o, 0, 0.309f, 0).transform;
            var slider = obj("Slider", o, 0, 0.618f, 0);
            // The slider's 0.2 local collider becomes 0.2 x 0.25 = 5 cm across under the face's
            // scale.
            slider.AddComponent<ProxyTrigger>();
            collider(slider, 0.2f);
            renderer(slider, "CubeSlider");
            slider.AddComponent<CubeLightEffect>();
            face.sliderElement = slider.transform;
            return face;
        }

        /// <summary>
        /// The crank-rod exercise: one CrankRodStep asking for a 100 mm crank and a 250 mm rod,
        /// whose markers wait at the dead centres, then the quiz.
        /// </summary>
        static Exercice crankRodExercise(CrankRod crankRod, FaceUnlock lockingFace)
        {
            // station is the 'BielleManivelle' root, as the CrankRod object is its child.
            GameObject station = crankRod.transform.parent.gameObject;
            var exercise = obj("ExerciceBielleManivelle", station).AddComponent<Exercice>();
            exercise.LockingFace = lockingFace;
            // Face and FaceBackend go on the cube, not the station. The crank-rod face is at z
            // -0.16, so Face sits 1 cm outside it at -0.17 and FaceBackend 6 cm inside at -0.1.
            exercise.Face = obj("ExerciceFaceBM", lockingFace.transform.parent.gameObject, 0, 0.05f, -0.17f);
            exercise.FaceBackend = obj("BackendBM", lockingFace.transform.parent.gameObject, 0, 0.05f, -0.1f);

            var step = obj("EtapeLongueurs", station, -0.8f, 0, -0.3f).AddComponent<CrankRodStep>();
            stepInterface(step, exercise, "Réglez la manivelle à 100 mm et la bielle à 250 mm.");
            var targets = obj("Cibles", crankRod.gameObject, 0, 0.005f, 0);
            // These members are set through field(), which throws ArgumentException if a name is
            // on neither the step's type nor its bases.
            field(step, "pointMin", marker("PointMin", targets));
            field(step, "pointMax", marker("PointMax", targets));
            field(step, "positions", new Vector2(0.15f, 0.35f));
            field(step, "crankLength", 100);
            field(step, "rodLength", 250);
            // Both sliders were assigned in crankRodStation, which runs before this.
            field(step, "linkedSlider", new[] { crankRod.InputCrankLength, crankRod.InputRodLength });
            // button() returns the Bouton on the child 'Bouton', so next.transform.parent is the
            // 'SuivantBM' holder that also holds the quad. Hiding the holder hides both, and the
            // step is given that holder.
            var next = button("SuivantBM", station, -0.8f, -0.1f, -0.3f, 1f);
            next.OnActive.AddListener(exercise.NextStep);
            next.transform.parent.gameObject.SetActive(false);
            field(step, "btnToNextStep", next.transform.parent.gameObject);
            exercise.Steps.Add(step);

            exercise.Quiz = quiz(station, exercise);
            return exercise;
        }

        /// <summary>The step's instruction text, checkbox and title.</summary>
        static void stepInterface(Step step, Exercice exercise, string consigne)
        {
            // The instruction is kept both as a string and on a TextMeshPro under the step, with
            // the checkbox 10 cm to its left and the title starting hidden.
            step.ReferingExercice = exercise;
            step.Consigne_Text = consigne;
            step.Consigne_TextMeshPro = text("Consigne", step.gameObject);
            step.Checkbox = checkbox("Checkbox", step.gameObject, -0.1f, 0);
            step.Title = obj("Titre", step.gameObject, 0, 0.05f, 0);
            step.Title.SetActive(false);
        }

        /// <summary>
        /// A marker is an empty holder whose 'Trigger' child carries the box collider, a 'Cible'
        /// material and the two textures given to Trigger_Change_Texture. collider() first makes a
        /// 4 cm cube, then only the x size is widened to 14 cm.
        /// </summary>
        static GameObject marker(string name, GameObject parent)
        {
            var o = obj(name, parent);
            var trigger = obj("Trigger", o);
            // Long enough along the rod's travel that the rod's end stays over a second in each,
            // so both stay lit from one turn to the next.
            collider(trigger, 0.04f).size = new Vector3(0.14f, 0.04f, 0.04f);
            renderer(trigger, "Cible");
            var change = trigger.AddComponent<Trigger_Change_Texture>();
            change.Normal = new Texture2D(64, 64) { name = "CibleNormale" };
            change.Over = new Texture2D(64, 64) { name = "CibleAtteinte" };
            return o;
        }

        /// <summary>
        /// A 3 cm collider around a 'Checkbox' renderer, with one texture for each state.
        /// </summary>
        static Checkbox checkbox(string name, GameObject parent, float x, float y)
        {
            var o = obj(name, parent, x, y, 0);
            renderer(o, "Checkbox");
            collider(o, 0.03f);
            var box = o.AddComponent<Checkbox>();
            box.CheckedTexture = new Texture2D(32, 32) { name = "Coche" };
            box.UncheckedTexture = new Texture2D(32, 32) { name = "Case" };
            return box;
        }

        /// <summary>The quiz panel: a question, three answers with their checkboxes, a verdict and a next button.</summary>
        static Quiz quiz(GameObject station, Exercice exercise)
        {
            var quiz = obj("Quiz", station).AddComponent<Quiz>();
            quiz.Name = "BielleManivelle";
            quiz.ReferringExercice = exercise;
            var panel = obj("QuizInterface", station, -1.2f, 0.3f, -0.3f);
            field(panel.AddComponent<ApparitionInterface>(), "startTargetScale", Vector3.one);
            quiz.Interface = panel;
            quiz.QuestionText = text("Question", panel, 0, 0.15f, 0);
            for (int i = 0; i < 3; i++)
            {
                // A copy per pass is needed: the lambda would otherwise capture the single loop
                // variable i, and every answer would call CheckAnswer(3) once the loop ends.
                int index = i;
                // Answers step down 6 cm, at y 0.08, 0.02 and -0.04, with the question above at
                // 0.15 and the verdict below at -0.12.
                var answer = obj("Reponse" + i, panel, 0, 0.08f - 0.06f * i, 0);
                quiz.AnswersText.Add(text("Texte", answer));
                var box = checkbox("Checkbox", answer, -0.15f, 0);
                box.gameObject.AddComponent<CheckboxButton>().OnStateChange.AddListener(() => quiz.CheckAnswer(index));
                quiz.AnswerCheckbox.Add(box);
            }
            quiz.WrongAnswerText = text("Verdict", panel, 0, -0.12f, 0).gameObject;
            // This button listens on OnTrigger rather than OnActive, and with the default 0 its
            // auto-reset is off.
            button("QuizSuivant", panel, 0.15f, -0.18f, 0).OnTrigger.AddListener(quiz.NextQuestion);
            // Hidden until the exercise opens the quiz.
            panel.SetActive(false);
            return quiz;
        }

        /// <summary>ExerciceBielleManivelle: markers behind a half-turned parent, moved level by level.</summary>
        static void freeExercise(CrankRod crankRod)
        {
            GameObject station = crankRod.transform.parent.gameObject;
            var targets = obj("CiblesLibres", crankRod.gameObject, 0, 0.005f, 0);
            // The holder is turned 180 degrees about y. Its markers sit at its origin, so they are
            // turned with it rather than moved.
            targets.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            var free = obj("ExerciceLibre", station, -0.8f, -0.3f, -0.3f).AddComponent<ExerciceBielleManivelle>();
            free.PointMin = marker("PointMinLibre", targets);
            free.PointMax = marker("PointMaxLibre", targets);
            // Two levels, matched by the two checkboxes; the second pair equals the step
            // exercise's positions (0.15, 0.35).
            free.MinMax = new[] { new Vector2(0.12f, 0.3f), new Vector2(0.15f, 0.35f) };
            free.Checkboxes = new List<Checkbox> { checkbox("Niveau1", free.gameObject, 0, 0), checkbox("Niveau2", free.gameObject, 0.05f, 0) };
            var next = button("SuivantLibre", station, -0.8f, -0.4f, -0.3f, 1f);
            // UnityEvent listeners run in the order added, so levelUp runs before StartExercice.
            next.OnActive.AddListener(free.levelUp);
            next.OnActive.AddListener(free.StartExercice);
            next.transform.parent.gameObject.SetActive(false);
            free.BtnExoSuivant = next.transform.parent.gameObject;
            var end = text("FinDePartie", free.gameObject, 0, -0.05f, 0);
            end.text = "Bravo, exercice terminé !";
            end.gameObject.SetActive(false);
            free.FinDePartie.AddListener(() => end.gameObject.SetActive(true));
        }

        /// <summary>The screw-nut station around (2, 1, 0): the screw, the nut, the key, the two circlips and their slots.</summary>
        static ScrewNut screwNutStation()
        {
            var station = obj("VisEcrou", null, 2, 1, 0);
            station.AddComponent<StateOnStart>().isActiveOnStart = false;
            var screwNut = obj("ScrewNut", station).AddComponent<ScrewNut>();
            screwNut.Screw = obj("Screw", screwNut.gameObject);
            screwNut.Nut = obj("Nut", screwNut.gameObject, 0.1f, 0, 0);
            foreach (GameObject o in new[] { screwNut.Screw, screwNut.Nut })
            {
                o.AddComponent<Rigidbody>();
                renderer(o, o.name);
            }
            screwNut.ScrewTranslationDestination = new Vector3(-0.1f, 0, 0);
            screwNut.ScrewRotationValue = new Vector3(360, 0, 0);
            screwNut.NutTranslationDestination = new Vector3(0.2f, 0, 0);
            screwNut.NutRotationValue = new Vector3(360, 0, 0);
            screwNut.EaseType = iTween.EaseType.linear;

            // The tray holds the three loose pieces 10 cm apart along x, 0.2 m down and at z -0.3
            // from the station.
            var tray = obj("Pieces", station, 0, -0.2f, -0.3f);
            screwNut.Clavette = piece("Clavette", tray, -0.1f);
            screwNut.Circlips_1 = piece("Circlips_1", tray, 0);
            screwNut.Circlips_2 = piece("Circlips_2", tray, 0.1f);
            // Unlike most material calls here, these two are made once and shared by all four
            // slots.
            var ok = material("EmplacementOk");
            var empty = material("EmplacementVide");
            // Both key slots point to the same Clavette, while each circlip slot points to its own
            // circlip. slot() reads InteractiblePart from the piece, so the pieces must exist
            // first.
            screwNut.Screw_ClavettePosition = slot("Screw_ClavettePosition", screwNut.Screw, 0, screwNut.Clavette, ok, empty);
            screwNut.Screw_CirclipsPosition = slot("Screw_CirclipsPosition", screwNut.Screw, 0.04f, screwNut.Circlips_1, ok, empty);
            screwNut.Nut_ClavettePosition = slot("Nut_ClavettePosition", screwNut.Nut, 0, screwNut.Clavette, ok, empty);
            screwNut.Nut_CirclipsPosition = slot("Nut_CirclipsPosition", screwNut.Nut, 0.04f, screwNut.Circlips_2, ok, empty);

            var animate = button("BoutonAnimer", station, -0.1f, -0.3f, -0.3f, 0.5f);
            animate.OnActive.AddListener(screwNut.Animate);
            var reset = button("BoutonReset", station, 0.1f, -0.3f, -0.3f, 0.5f);
            reset.OnActive.AddListener(screwNut.ResetPositons);
            return screwNut;
        }

        /// <summary>
        /// A loose grabbable piece with a 2 cm collider, a Rigidbody and a material named after it.
        /// </summary>
        static GameObject piece(string name, GameObject tray, float x)
        {
            var o = obj(name, tray, x, 0, 0);
            o.tag = "Grabbable";
            o.AddComponent<InteractiblePart>();
            collider(o, 0.02f);
            o.AddComponent<Rigidbody>();
            renderer(o, name);
            return o;
        }

        /// <summary>
        /// Slots sit 6 cm along -z from their holder; x is 0 for the key position and 0.04 for the
        /// circlip one.
        /// </summary>
        static GameObject slot(string name, GameObject holder, float x, GameObject part, Material ok, Material empty)
        {
            var o = obj(name, holder, x, 0, -0.06f);
            renderer(o, "Emplacement");
            collider(o, 0.03f);
            var slot = o.AddComponent<HoloEmplacement>();
            // The part must already carry InteractiblePart, which piece() adds.
            slot.LinkedElement = part.GetComponent<InteractiblePart>();
            slot.ElementOk = ok;
            slot.NoElement = empty;
            return o;
        }

        /// <summary>The screw-nut exercise: one Step_VisEcrou asking for the screw held and the nut free, no quiz.</summary>
        static Exercice screwNutExercise(ScrewNut screwNut, FaceUnlock lockingFace)
        {
            GameObject station = screwNut.transform.parent.gameObject;
            var exercise = obj("ExerciceVisEcrou", station).AddComponent<Exercice>();
            exercise.LockingFace = lockingFace;
            // The screw-nut face is at x 0.16 on the cube, so Face sits 1 cm outside at 0.17 and
            // FaceBackend 6 cm inside at 0.1, the crank-rod layout turned onto x.
            exercise.Face = obj("ExerciceFaceVE", lockingFace.transform.parent.gameObject, 0.17f, 0.05f, 0);
            exercise.FaceBackend = obj("BackendVE", lockingFace.transform.parent.gameObject, 0.1f, 0.05f, 0);
            exercise.UseQuiz = false;
            screwNut.Exercice = exercise;

            var step = obj("EtapeContraintes", station, -0.3f, 0.2f, -0.3f).AddComponent<Step_VisEcrou>();
            stepInterface(step, exercise, "Bloquez la vis en rotation et en translation, laissez l'écrou libre.");
            step.ScrewConstraint = Constraint.RotationTranslation;
            step.NutConstraint = Constraint.None;
            step.GoodGame = text("GoodGame", step.gameObject, 0, -0.05f, 0).gameObject;
            step.BadGame = text("BadGame", step.gameObject, 0, -0.1f, 0).gameObject;
            step.GoodGame.GetComponent<TextMeshPro>().text = "Bravo !";
            step.BadGame.GetComponent<TextMeshPro>().text = "Ce n'est pas le bon montage.";
            step.GoodGame.SetActive(false);
            step.BadGame.SetActive(false);
            step.Shema_Mat = obj("Schema", step.gameObject, 0.2f, 0, 0);
            renderer(step.Shema_Mat, "Schema");
            field(step, "Shema_Image", new Texture2D(256, 256) { name = "SchemaVisEcrou" });
            exercise.Steps.Add(step);
            return exercise;
        }

        static void rig()
        {
            var manager = obj("GameManager", null).AddComponent<GameManager>();
            // The camera stands at 1.6 m high and 1.2 m back. Both controllers stand 1.2 m high,
            // 1.5 m back and 0.5 m to either side.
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
            // CatchPoint, 5 cm forward of the controller, is the point the 'hand ... to' command
            // puts on a target. It carries a 2 cm collider, a Rigidbody and CatchMe.
            var point = obj("CatchPoint", hand, 0, 0, 0.05f);
            collider(point, 0.02f);
            point.AddComponent<Rigidbody>();
            point.AddComponent<CatchMe>();
            renderer(obj("body", obj("Model", hand)), "ControllerBody");
            return tracked;
        }

        /// <summary>The crank-rod station, its inputs and its data panel, around (0, 1, 0).</summary>
        static CrankRod crankRodStation()
        {
            var station = obj("BielleManivelle", null, 0, 1, 0);
            station.AddComponent<StateOnStart>().isActiveOnStart = false;
            var root = obj("CrankRod", station);
            var crankRod = root.AddComponent<CrankRod>();
            crankRod.Mat_ManivelleMilieu = material("ManivelleMilieu");
            crankRod.Mat_BielleMilieu = material("BielleMilieu");
            crankRod.Crank = part("Crank", root);
            // The rod is parented to the crank object, so it moves with the crank, and its
            // ExternalAnchor is the crank's end.
            crankRod.Rod = part("Rod", crankRod.Crank.gameObject);
            crankRod.Rod.ExternalAnchor = crankRod.Crank.EndPart;
            GameObject rodEnd = crankRod.Rod.EndPart.gameObject;
            // The rod's end is tagged 'Bielle' and given a 1 cm collider and a Rigidbody; the
            // markers' long colliders are sized for this end's travel.
            rodEnd.tag = "Bielle";
            collider(rodEnd, 0.01f);
            rodEnd.AddComponent<Rigidbody>();

            var o = obj("O", root);
            var a = obj("A", root).AddComponent<MidPointBetweenObjects>();
            // A and B both name the crank's end, so object 'A' is tied to that single point, and H
            // gets it with O below.
            a.A = a.B = crankRod.Crank.EndPart.gameObject;
            var h = obj("H", root).AddComponent<AHFollower>();
            h.m_pointO = o;
            h.m_pointA = a.gameObject;

            // Course sits 2 cm below the root, with Min and Max children and a gap text 20 cm
            // along x.
            var course = obj("Course", root, 0, -0.02f, 0).AddComponent<PlacementMinMax>();
            course.BielleManivelle = crankRod;
            course.Min = obj("Min", course.gameObject);
            course.Max = obj("Max", course.gameObject);
            course.GapSize = text("GapSize", course.gameObject, 0.2f, -0.02f, 0);

            // The crank starts at 20 mm and loads at 90; the rod's minimum follows the crank + 50 mm and it loads at 210.
            crankRod.InputCrankLength = slider("InputCrankLength", station, -0.4f, -0.2f, -0.3f, 0.0799f, 0.02f, 0.162f, "Manivelle");
            crankRod.InputRodLength = slider("InputRodLength", station, -0.4f, -0.3f, -0.3f, 0.05586f, 0.14f, 0.343f, "Bielle");
            crankRod.InputRodLength.sliderLimiteMin = crankRod.InputCrankLength;
            // The two dials differ only in height and in their Curseur_circulaire.BM choice,
            // Manivelle or Bielle.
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
            // Unlike most buttons here, this one keeps auto-reset off and has listeners on both
            // OnActive and OnReset.
            var scara = button("BoutonScara", station, 0.25f, -0.3f, -0.3f);
            scara.OnActive.AddListener(mode.setScara);
            scara.OnReset.AddListener(mode.setBielleManivelle);

            var angles = obj("Angles", station, 0.4f, 0, 0);
            // Three gauges, each a UI Image with an Image_FillAmount that names the crank-rod and
            // its angle type.
            foreach (var (name, type) in new[] { ("RepresentationAngleO", Image_FillAmount.type.Manivelle), ("RepresentationAngleA", Image_FillAmount.type.Bielle), ("RepresentationAngleTroisieme", Image_FillAmount.type.Troisieme) })
            {
                var gauge = obj(name, angles);
                gauge.AddComponent<Image>();
                var fill = gauge.AddComponent<Image_FillAmount>();
                fill.BielleManivelle = crankRod;
                fill.BM = type;
            }

            // DataInterface is the panel's root object; the equations panel is filled next by
            // reflection.
            crankRod.DataInterface = dataPanel(station, crankRod);
            equations(station, crankRod);
            return crankRod;
        }

        /// <summary>
        /// Crank and rod both come from here with identical sizes. Callers link to their EndPart,
        /// as the rod's ExternalAnchor and in the helpers.
        /// </summary>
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

        /// <summary>
        /// position is the handle's local x, and min and max the output range; for example, the
        /// crank slider has its handle at 0.0799 with output 0.02 to 0.162.
        /// </summary>
        static SliderLineaire slider(string name, GameObject parent, float x, float y, float z, float position, float min, float max, string label)
        {
            var o = obj(name, parent, x, y, z);
            var slider = o.AddComponent<SliderLineaire>();
            slider.MinValueOut = min;
            slider.MaxValueOut = max;
            slider.txt_Avant = label;
            slider.txt_Apres = "mm";
            // The handle is the child tagged 'Slidable', 7.5 mm along z, with a 2 cm collider.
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
            // Btn is tagged 'Rotable' with a 3 cm collider, and Curseur is a UI Image.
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
            // Line gets three LineRenderers on their own child objects, with lineToShow set to
            // LineType.All.
            var line = data.AddComponent<Line>();
            line.lineToShow = LineType.All;
            line.MovementLine = obj("MovementLine", data).AddComponent<LineRenderer>();
            line.SpeedLine = obj("SpeedLine", data).AddComponent<LineRenderer>();
            line.AccelerationLine = obj("AccelerationLine", data).AddComponent<LineRenderer>();

            var sheet = data.AddComponent<SpreadSheet>();
            sheet.Tableau = obj("Tableau", data, 0, -0.2f, 0);
            // Seven columns of 11 TextMeshPro rows each, 77 cells, named Row0 to Row10 under their
            // column.
            foreach (string column in new[] { "Temps", "Theta", "Beta", "Alpha", "Mouvement", "Vitesse", "Acceleration" })
            {
                var o = obj(column, sheet.Tableau);
                for (int row = 0; row < 11; row++)
                    text("Row" + row, o);
            }
            sheet.AngleValueText = text("AngleValue", data, 0, -0.15f, 0);

            var unit = calque("BoutonAngles", data, 0.5f, -0.15f, 0);
            unit.UseDefaultActiveColor = false;
            unit.ActiveColor = new Color(1f, 0.6f, 0.2f);
            var switcher = obj("SwitchAngles", data).AddComponent<switchAngles>();
            switcher.DataTable = sheet;
            // transform.Find reaches the 'btn' child that calque() creates.
            switcher.btn = unit.transform.Find("btn").gameObject;
            switcher.texte = sheet.AngleValueText.gameObject;
            return data;
        }

        static void equations(GameObject station, CrankRod crankRod)
        {
            var panel = obj("Equations", station, 0, 0.7f, 0.3f);
            var equations = panel.AddComponent<Equations>();
            equations.BM = crankRod;
            // GetFields() with no flags returns public fields only. Each one of type TextMeshPro
            // gets a new text object named after the field, so public text fields added to
            // Equations are filled with no change here.
            foreach (FieldInfo f in typeof(Equations).GetFields())
                if (f.FieldType == typeof(TextMeshPro))
                    f.SetValue(equations, text(f.Name, panel));
        }

        /// <summary>A Bouton with its quad beside it, under one parent.</summary>
        static Bouton button(string name, GameObject parent, float x, float y, float z, float autoReset = 0)
        {
            // The Bouton lives on the child 'Bouton' with its own 3 cm collider, while the quad is
            // a sibling. Callers that need to hide both use the returned Bouton's parent.
            var o = obj(name, parent, x, y, z);
            var b = obj("Bouton", o);
            renderer(b, "Bouton");
            collider(b, 0.03f);
            var bouton = b.AddComponent<Bouton>();
            renderer(obj("Quad", o), "BoutonQuad");
            field(bouton, "BaseColor", new Color(0.2f, 0.6f, 1f));
            field(bouton, "ActiveColor", new Color(0.1f, 1f, 0.45f));
            // autoReset is true for any positive delay: 0.5 gives true and 0.5, the default 0
            // gives false and 0.
            field(bouton, "autoReset", autoReset > 0);
            field(bouton, "timeBeforeAutoReset", autoReset);
            return bouton;
        }

        /// <summary>A BoutonSurCalque with its btn (touched through BtnProxyTrigger) and its quad.</summary>
        static BoutonSurCalque calque(string name, GameObject parent, float x, float y, float z)
        {
            // The BoutonSurCalque sits on the holder, while its 'btn' child takes touches through
            // BtnProxyTrigger; dataPanel reaches that child by name.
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
            // SetParent keeps the world pose by default, so rotation, scale and position are reset
            // afterwards to make x, y, z local to the parent. With no parent the object is a root,
            // and they are world values.
            o.transform.localRotation = Quaternion.identity;
            o.transform.localScale = Vector3.one;
            o.transform.localPosition = new Vector3(x, y, z);
            return o;
        }

        static TextMeshPro text(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
        {
            var t = obj(name, parent, x, y, z).AddComponent<TextMeshPro>();
            // TextMeshPro brings its own MeshRenderer, so GetComponent finds one to give a new
            // 'TextMaterial'.
            t.GetComponent<MeshRenderer>().sharedMaterial = material("TextMaterial");
            return t;
        }

        static BoxCollider collider(GameObject o, float size)
        {
            var c = o.AddComponent<BoxCollider>();
            // A cube of edge size in local units, so a scaled object scales it too.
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
            // Each call makes a new Material on the Standard shader, so two calls with one name
            // still give two separate materials.
            return new Material(Shader.Find("Standard")) { name = name };
        }

        /// <summary>Sets a private serialized field, as the inspector does.</summary>
        static void field(object target, string name, object value)
        {
            // Walks the type and then each base type with DeclaredOnly, so a private field
            // declared on a base class such as Step is still found; the nearest declaration wins.
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            // An unknown name throws ArgumentException carrying just that name.
            throw new System.ArgumentException(name);
        }
    }
}
