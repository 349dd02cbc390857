/*
 * Interprets one typed command per Run call against the objects that Host lists. It can move a
 * controller by its CatchPoint or by a vector, set its trigger flag, pass waits, keys and quit to
 * Host, set a member by reflection, send a message, or print an object's components. Run splits
 * the line and hands the words to run, whose first word picks the case, and Find resolves every
 * object name. Lookup, parse and missing-word errors come back to Run, which writes them to the
 * writer, so a bad line of those kinds does not end the loop that reads the Quit flag.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Turns typed commands into the hand's and the controllers' input and the inspector's edits.
    /// </summary>
    public class Commands
    {
        readonly TextWriter output;

        public bool Quit { get; private set; }

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        public void Run(string line)
        {
            // Repeated spaces give no empty words, so 'hand  left by 0 0.1 0' is six words; a
            // blank line gives none and is ignored.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            try
            {
                if (!run(words))
                    output.WriteLine("unknown command: " + line.Trim());
            }
            catch (ArgumentException e)
            {
                // Find, set and key report unknown names here; Enum.Parse in convert also throws
                // ArgumentException for a bad enum value.
                output.WriteLine(e.Message);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException || e is OverflowException)
            {
                // A missing word, an unparsable number, or a value Convert.ChangeType cannot
                // produce or fit lands here.
                output.WriteLine("bad arguments: " + line.Trim());
            }
        }

        bool run(string[] w)
        {
            switch (w[0])
            {
                case "wait":
                    Host.Run(number(w[1]));
                    return true;
                case "hand":
                    Transform hand = Find("Controller_" + w[1]).transform;
                    // 'to' moves the hand by target plus offset minus its CatchPoint, so the
                    // CatchPoint child ends on the target point. For example, 'hand left to Cube 0
                    // 0.1 0' with the cube at (-2, 1, 0) and the catch point at (-0.5, 1.2, -1.45)
                    // gives (-2, 1.1, 0) minus (-0.5, 1.2, -1.45), a move of (-1.5, -0.1, 1.45).
                    // 'by' adds x y z, and 'roll' replaces only the local z angle.
                    if (w[2] == "to")
                        hand.position += Find(w[3]).transform.position + (w.Length > 4 ? vector(w, 4) : Vector3.zero) - hand.Find("CatchPoint").position;
                    else if (w[2] == "by")
                        hand.position += vector(w, 3);
                    else if (w[2] == "roll")
                        hand.localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, number(w[3]));
                    else
                        return false;
                    return true;
                case "trigger":
                    Find("Controller_" + w[1]).GetComponent<SteamVR_TrackedController>().triggerPressed = w[2] == "on";
                    return true;
                case "key":
                    // Case is ignored, so 'space' and 'Space' both give KeyCode.Space.
                    if (!Enum.TryParse(w[1], true, out KeyCode key))
                        throw new ArgumentException("unknown key: " + w[1]);
                    Host.KeyUp(key);
                    return true;
                case "set":
                    set(Find(w[1]), w[2], string.Join(" ", w.Skip(3)));
                    return true;
                case "send":
                    Find(w[1]).SendMessage(w[2], w.Length > 3 ? Find(w[3]) : null);
                    return true;
                case "show":
                    show(Find(string.Join(" ", w.Skip(1))));
                    return true;
                case "quit":
                    Host.Quit();
                    Quit = true;
                    return true;
            }
            return false;
        }

        /// <summary>An object by its name, or by a path Parent/Child where a name repeats.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject o in Host.Objects)
            {
                Transform t = o.transform;
                // Compares names from the path's end upward: the object's own name against the
                // last part, its parent against the one before, and so on. 'Reponse1/Texte'
                // therefore matches a Texte whose parent is Reponse1, whatever lies above. The
                // first match in Host.Objects order wins, so a bare repeated name gives the first
                // one listed.
                int i = names.Length - 1;
                while (i >= 0 && t != null && t.name == names[i])
                {
                    t = t.parent;
                    i--;
                }
                // i below zero means all parts matched; reaching a root first leaves i at zero or
                // above.
                if (i < 0)
                    return o;
            }
            throw new ArgumentException("unknown object: " + path);
        }

        static float number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        /// <summary>
        /// Three words from index at: 'hand right by 0 0.1 0' reads words 3 to 5 as (0, 0.1, 0).
        /// </summary>
        static Vector3 vector(string[] w, int at) => new Vector3(number(w[at]), number(w[at + 1]), number(w[at + 2]));

        static void set(GameObject o, string member, string value)
        {
            // Components are tried in GetComponents order, and in each the type, then its bases.
            // At each level a public or [SerializeField] field of that name wins over a writable
            // property, and the first hit is set and ends the search. Other private fields of that
            // name are passed over.
            foreach (Component c in o.GetComponents<Component>())
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    FieldInfo f = t.GetField(member, flags);
                    if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        f.SetValue(c, convert(value, f.FieldType));
                        return;
                    }
                    PropertyInfo p = t.GetProperty(member, flags);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(c, convert(value, p.PropertyType));
                        return;
                    }
                }
            }
            throw new ArgumentException("unknown field: " + o.name + " " + member);
        }

        static object convert(string value, Type type)
        {
            // Enum names match regardless of case. Anything else goes through Convert.ChangeType,
            // which handles numbers, bool and string but throws InvalidCastException for a type
            // such as Vector3, shown as bad arguments.
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        void show(GameObject o)
        {
            Transform t = o.transform;
            // activeSelf true with activeInHierarchy false means an ancestor is switched off.
            output.WriteLine(o.name + ": " + (o.activeInHierarchy ? "active" : o.activeSelf ? "active, parent inactive" : "inactive")
                + ", position " + t.position + ", angles " + t.localEulerAngles + ", scale " + t.localScale);
            foreach (Component c in o.GetComponents<Component>().Where(c => c is not Transform))
            {
                var parts = members(c).ToList();
                // Extras that members does not reach: the shared material, line points, mesh
                // counts and the tracked controller's pulse data.
                if (c is Renderer r && r.sharedMaterial != null)
                    parts.Add("mainTexture " + format(r.sharedMaterial.mainTexture) + ", emission " + r.sharedMaterial.GetColor("_EmissionColor"));
                if (c is LineRenderer line)
                    parts.Add("points " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(line.GetPosition)));
                if (c is MeshFilter filter && filter.sharedMesh != null)
                    parts.Add("mesh " + filter.sharedMesh.vertexCount + " vertices, " + filter.sharedMesh.triangles.Length + " indices, size " + filter.sharedMesh.bounds.size);
                if (c is SteamVR_TrackedObject tracked)
                {
                    var device = SteamVR_Controller.Input((int)tracked.index);
                    parts.Add("haptic pulses " + device.Pulses + ", last " + device.LastPulse);
                }
                string state = c is Behaviour b && !b.enabled ? " (disabled)" : "";
                output.WriteLine("  " + c.GetType().Name + state + ": " + string.Join(", ", parts));
            }
        }

        static System.Collections.Generic.IEnumerable<string> members(Component c)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // Stops at Behaviour, Component or MonoBehaviour, so only members declared below those
            // are listed; a MeshRenderer lists its own and Renderer's.
            for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    if (plain(f.FieldType))
                        yield return f.Name + " " + format(f.GetValue(c));
                // Indexers need arguments. Unity's material and mesh getters and TextMeshPro's
                // fontMaterial create instance copies when read, so they are left out.
                foreach (PropertyInfo p in t.GetProperties(flags).Where(p => p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0 && p.Name != "material" && p.Name != "fontMaterial" && p.Name != "mesh"))
                {
                    if (!plain(p.PropertyType))
                        continue;
                    string value;
                    try
                    {
                        value = format(p.GetValue(c));
                    }
                    catch (TargetInvocationException)
                    {
                        continue;
                    }
                    yield return p.Name + " " + value;
                }
            }
        }

        static bool plain(Type type)
        {
            // Arrays and List<T> are plain when their element type is, so GameObject[] and
            // List<Vector2> are listed but a Dictionary is not.
            if (type.IsArray)
                return plain(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                return plain(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector2) || type == typeof(Vector3)
                || type == typeof(Color) || typeof(UnityEngine.Object).IsAssignableFrom(type);
        }

        static string format(object value)
        {
            switch (value)
            {
                case null:
                    return "none";
                case float f:
                    // At most four decimals, zeros dropped: 0.0799f prints 0.0799, 1f prints 1.
                    return f.ToString("0.####", CultureInfo.InvariantCulture);
                case string s:
                    return "\"" + s.Replace("\n", "\\n") + "\"";
                case UnityEngine.Object u:
                    return u is Texture tex ? tex.ToString() : u.name;
                case IList list:
                    return "[" + string.Join(", ", list.Cast<object>().Select(format)) + "]";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
