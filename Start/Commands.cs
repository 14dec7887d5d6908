// The start's typed commands, one a line: wait S (in real time), screen, click NAME, drag NAME DX DY, joystick X Y,
// release, pause, resume, quit. `screen` prints what a person would see: the active UI under each canvas with its
// texts, fills, faded groups, buttons and toggles, skin models (their mesh and turn), the level's objects
// with their positions on the ground, and the pinned debug options.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Raldetra.GameCore.Gameplay.Loader;

namespace Start
{
    public static class Commands
    {
        public static void Run(TextReader input, TextWriter output)
        {
            PlayerLoop.Step();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                output.WriteLine($"> {line}");
                if (!Execute(line, output))
                    return;
            }
        }

        public static bool Execute(string line, TextWriter output)
        {
            var parts = line.Split(' ', 2);
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "wait":
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    output.Write(Screen());
                    break;
                case "click":
                    if (!Click(argument))
                        output.WriteLine($"nothing to click named '{argument}'");
                    PlayerLoop.Step();
                    break;
                case "drag":
                    var drag = argument.Split(' ');
                    if (!Drag(string.Join(" ", drag[..^2]), new Vector2(float.Parse(drag[^2], CultureInfo.InvariantCulture), float.Parse(drag[^1], CultureInfo.InvariantCulture))))
                        output.WriteLine($"nothing to drag named '{argument}'");
                    PlayerLoop.Step();
                    break;
                case "joystick":
                    var axes = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                    if (Joystick.HoldAll(new Vector2(axes[0], axes[1])) == 0)
                        output.WriteLine("no joystick to hold");
                    PlayerLoop.Step();
                    break;
                case "release":
                    if (Joystick.ReleaseAll() == 0)
                        output.WriteLine("no joystick is held");
                    PlayerLoop.Step();
                    break;
                case "pause":
                case "resume":
                    bool paused = parts[0] == "pause";
                    foreach (var behaviour in ActiveBehaviours())
                    {
                        Call(behaviour, "OnApplicationFocus", !paused);
                        Call(behaviour, "OnApplicationPause", paused);
                    }
                    PlayerLoop.Step();
                    break;
                case "quit":
                    // The run ends once what quitting began (the UA summaries' posts) is answered or has failed.
                    PlayerLoop.Quit(() =>
                    {
                        foreach (var behaviour in ActiveBehaviours())
                            Call(behaviour, "OnApplicationQuit");
                        // As the player does on quitting, every object is destroyed (OnDestroy saves what it keeps).
                        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList())
                            UnityEngine.Object.DestroyImmediate(root.gameObject);
                    });
                    return false;
                default:
                    output.WriteLine($"unknown command '{parts[0]}'");
                    break;
            }
            return true;
        }

        // Runs the frames in real time, as the player does, so that network answers arrive in game time.
        private static void Wait(float seconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int frame = 1; frame <= Mathf.RoundToInt(seconds / PlayerLoop.DefaultFrame); frame++)
            {
                PlayerLoop.Step();
                var ahead = frame * PlayerLoop.DefaultFrame * 1000f - clock.ElapsedMilliseconds;
                if (ahead > 0)
                    System.Threading.Thread.Sleep((int)ahead);
            }
        }

        public static string Screen()
        {
            var text = new System.Text.StringBuilder("=== screen ===\n");
            foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
                Describe(canvas.transform, 0, text);
            var level = UnityEngine.Object.FindObjectOfType<LevelLoader>()?.CurrentLevel;
            if (level != null)
            {
                text.Append("level ");
                Describe(level.transform, 0, text);
            }
            if (SRDebug.Instance.PinnedOptions.Count > 0)
                text.Append("pinned:\n");
            foreach (var option in SRDebug.Instance.PinnedOptions)
                text.Append($"  {option.Name}{(option.IsProperty ? " = " + option.Value : "")}\n");
            return text.ToString();
        }

        private static void Describe(Transform transform, int depth, System.Text.StringBuilder text)
        {
            var go = transform.gameObject;
            if (!go.activeInHierarchy)
                return;
            var values = new List<string>();
            foreach (var component in go.GetComponents<Component>())
            {
                switch (component)
                {
                    case Slider slider: values.Add($"bar {slider.value * 100f:0}%"); break;
                    case TMP_Text tmp: values.Add($"\"{tmp.text}\""); break;
                    case Text plain: values.Add($"\"{plain.text}\""); break;
                    case Button button: values.Add(button.interactable ? "[button]" : "[button, disabled]"); break;
                    case Toggle toggle: values.Add(toggle.isOn ? "[x]" : "[ ]"); break;
                    case Image image when !image.enabled: values.Add("hidden"); break;
                    case Image image when image.fillAmount < 1f: values.Add($"fill {image.fillAmount * 100f:0}%"); break;
                    case CanvasGroup group when group.alpha < 1f: values.Add($"alpha {group.alpha * 100f:0}%"); break;
                    case SkinnedMeshRenderer skin: values.Add(FormattableString.Invariant($"mesh {skin.sharedMesh?.name} turned {skin.transform.eulerAngles.y:0}°")); break;
                }
            }
            text.Append(new string(' ', depth * 2)).Append(go.name);
            if (go.GetComponentInParent<Canvas>() == null)
                text.Append(FormattableString.Invariant($" at ({go.transform.position.x:0.#}, {go.transform.position.z:0.#})"));
            if (values.Count > 0)
                text.Append(": ").Append(string.Join(" ", values));
            text.Append('\n');
            foreach (Transform child in transform)
                Describe(child, depth + 1, text);
        }

        // Runs the pinned debug option of that name (a property is set to the value after the name, a bool
        // without one is flipped); else clicks the active button, toggle or pointer-click handler whose path ends
        // with the name; else runs that public method of an active component (the prefab's UnityEvent wiring);
        // else presses that IMGUI button.
        public static bool Click(string name)
        {
            var words = name.Split(' ', 2);
            var option = SRDebug.Instance.PinnedOptions.FirstOrDefault(o => o.Name == words[0]);
            if (option != null)
                return option.IsMethod ? SRDebug.Instance.Invoke(option.Name)
                    : SRDebug.Instance.SetOption(option.Name, words.Length > 1 ? words[1] : option.Value == "True" ? "false" : "true");
            var selectable = UnityEngine.Object.FindObjectsOfType<Selectable>()
                .Where(s => s.interactable && Path(s.transform).EndsWith(name)).FirstOrDefault();
            if (selectable is Button button)
            {
                button.onClick.Invoke();
                return true;
            }
            if (selectable is Toggle toggle)
            {
                toggle.isOn = !toggle.isOn;
                return true;
            }
            var handler = Handler<UnityEngine.EventSystems.IPointerClickHandler>(name);
            if (handler != null)
            {
                handler.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
                return true;
            }
            foreach (var behaviour in ActiveBehaviours())
            {
                var method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                    return true;
                }
            }
            if (ActiveBehaviours().Any(b => b.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
            {
                GUI.Click(name);
                PlayerLoop.Step();
                return !GUI.Pending.Contains(name);
            }
            return false;
        }

        // Presses the active drag handler whose path ends with the name at the screen's centre, drags it by the
        // offset in pixels and releases it there.
        private static bool Drag(string name, Vector2 offset)
        {
            var handler = Handler<UnityEngine.EventSystems.IDragHandler>(name);
            if (handler == null)
                return false;
            var pointer = new UnityEngine.EventSystems.PointerEventData { position = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height) / 2f };
            (handler as UnityEngine.EventSystems.IPointerDownHandler)?.OnPointerDown(pointer);
            pointer.delta = offset;
            pointer.position += offset;
            handler.OnDrag(pointer);
            (handler as UnityEngine.EventSystems.IPointerUpHandler)?.OnPointerUp(pointer);
            return true;
        }

        // The active behaviour of that kind whose path ends with the name.
        private static T Handler<T>(string name) where T : class =>
            ActiveBehaviours().OfType<T>().FirstOrDefault(h => Path(((Component)(object)h).transform).EndsWith(name));

        private static string Path(Transform transform) =>
            transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;

        private static IEnumerable<MonoBehaviour> ActiveBehaviours() =>
            UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();

        internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            var info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && info.GetParameters().Length == args.Length)
                info.Invoke(behaviour, args);
        }
    }
}
