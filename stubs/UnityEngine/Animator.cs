// Stand-in for Unity's Animator and its state machine (RuntimeAnimatorController, AnimatorStateInfo,
// AnimatorControllerParameter, StateMachineBehaviour). One layer. Parameters (trigger, bool, int, float)
// are set by name or StringToHash id (CRC-32 of the name) and read by name; a parameter the controller lacks is
// made when first set. Once a frame, after Update (PlayerLoop.Updated), an active and enabled Animator
// enters its default state (or the one given to Play) on its first frame, and later either takes the
// first transition that fires (OnStateExit of the old state's behaviours, then OnStateEnter of the new
// one) or calls OnStateUpdate of its state. Each Animator has its own behaviour instances.
//
// The controller is the asset Assets/<name>.json, <name> being the Animator's field m_controller (set in
// a prefab file as {"UnityEngine.Animator": {"m_controller": "<name>"}}):
// {"controller": {
//   "parameters": {"OnNext": "Trigger", "sublevels": "Int", "won": "Bool", "speed": {"type": "Float", "default": 1}},
//   "default": "Loading",
//   "states": [{"name": "Loading", "behaviours": ["Full.Type.Name"], "length": 1, "speed": 1}, "Menu"],
//   "transitions": [{"from": "Loading", "to": "Menu", "conditions": ["OnNext", {"parameter": "sublevels", "mode": "Greater", "value": 0}],
//                    "exitTime": 0.5, "canTransitionToSelf": false}]}}
// "default" is the first state when left out; a state's length (seconds, 1 when left out) and speed give
// its normalizedTime. "from" is a state or "Any": Any transitions are checked first and skip the current
// state unless canTransitionToSelf. Condition modes: If (the default: bool or trigger set, number not 0),
// IfNot, Greater, Less, Equals, NotEqual. A transition fires when all its conditions hold and, with an
// exitTime, the state's normalizedTime has reached it; the triggers it tested are then reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps one static list of Animators that is driven from PlayerLoop.Updated and cleared on
    /// PlayerLoop.Resetting. Each Animator loads its controller by name on first need through the
    /// cached RuntimeAnimatorController.Load, whose parser builds states, transitions and
    /// conditions and puts Any transitions first. Parameters are stored per Animator as doubles
    /// keyed by hash, so a bool or trigger holds 1 or 0. Play only records a pending state, which
    /// Update enters on its next step before any transition is tested.
    /// </summary>
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;
        public int nameHash => Animator.StringToHash(name);
    }

    /// <summary>
    /// Carries no data, and every behaviour callback here gets default(AnimatorStateInfo); Unity's
    /// struct reports the state's hash, length and normalizedTime.
    /// </summary>
    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        private static readonly Dictionary<string, RuntimeAnimatorController> s_loaded = new Dictionary<string, RuntimeAnimatorController>();
        private static bool s_hooked;

        internal readonly List<AnimatorControllerParameter> Parameters = new List<AnimatorControllerParameter>();
        internal readonly List<State> States = new List<State>();
        internal readonly List<Transition> Transitions = new List<Transition>();
        internal State DefaultState;

        internal sealed class State
        {
            public string Name;
            public int Hash, FullHash;
            public float Length = 1f, Speed = 1f;
            public List<Type> Behaviours = new List<Type>();

            public State(string name, int hash)
            {
                Name = name;
                Hash = hash;
                FullHash = name == null ? hash : Animator.StringToHash("Base Layer." + name);
            }
        }

        internal sealed class Transition
        {
            public State From, To;
            public List<Condition> Conditions = new List<Condition>();
            public float? ExitTime;
            public bool ToSelf;
        }

        internal sealed class Condition
        {
            public AnimatorControllerParameter Parameter;
            public int Hash;
            public string Mode;
            public float Value;
        }

        // The controller asset of this name (a stand-in's way to Unity's controller assets), or null when
        // there is no file. Loaded once per file.
        public static RuntimeAnimatorController Load(string name)
        {
            var file = string.IsNullOrEmpty(name) ? null : AssetDatabase.FindFile(name);
            if (file == null)
                return null;
            if (!s_hooked)
            {
                s_hooked = true;
                PlayerLoop.Resetting += () => s_loaded.Clear();
            }
            if (!s_loaded.TryGetValue(file, out var controller))
            {
                var json = JObject.Parse(File.ReadAllText(file));
                s_loaded[file] = controller = Parse(Path.GetFileNameWithoutExtension(file), json["controller"] as JObject ?? json);
            }
            return controller;
        }

        private static RuntimeAnimatorController Parse(string name, JObject json)
        {
            var controller = new RuntimeAnimatorController { name = name };
            Exception Bad(string what) => new InvalidOperationException($"Animator controller '{name}': {what}");
            foreach (var property in (json["parameters"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                var typeName = (string)(property.Value is JObject p ? p["type"] : property.Value);
                var parameter = new AnimatorControllerParameter { name = property.Name };
                parameter.type = (typeName ?? "").ToLowerInvariant() switch
                {
                    "trigger" => AnimatorControllerParameterType.Trigger,
                    "bool" => AnimatorControllerParameterType.Bool,
                    "int" or "integer" => AnimatorControllerParameterType.Int,
                    "float" => AnimatorControllerParameterType.Float,
                    _ => throw Bad($"parameter '{property.Name}' has the unknown type '{typeName}' (Trigger, Bool, Int or Float)")
                };
                var initial = (property.Value as JObject)?["default"];
                if (initial != null)
                    (parameter.defaultBool, parameter.defaultInt, parameter.defaultFloat) =
                        initial.Type == JTokenType.Boolean ? ((bool)initial, (bool)initial ? 1 : 0, (bool)initial ? 1f : 0f) : ((float)initial != 0f, (int)(float)initial, (float)initial);
                controller.Parameters.Add(parameter);
            }
            foreach (var token in json["states"] as JArray ?? new JArray())
            {
                var stateJson = token as JObject ?? new JObject { ["name"] = token };
                var stateName = (string)stateJson["name"] ?? throw Bad("a state has no name");
                var state = new State(stateName, Animator.StringToHash(stateName))
                {
                    Length = (float?)stateJson["length"] ?? 1f,
                    Speed = (float?)stateJson["speed"] ?? 1f
                };
                foreach (var typeName in (stateJson["behaviours"] as JArray ?? new JArray()).Select(t => (string)t))
                {
                    var type = AssetDatabase.FindType(typeName);
                    if (!typeof(StateMachineBehaviour).IsAssignableFrom(type) || type.IsAbstract)
                        throw Bad($"'{typeName}' of state '{stateName}' is not a concrete StateMachineBehaviour");
                    state.Behaviours.Add(type);
                }
                controller.States.Add(state);
            }
            State Named(string stateName) => controller.States.FirstOrDefault(s => s.Name == stateName) ?? throw Bad($"no state '{stateName}'");
            controller.DefaultState = json["default"] != null ? Named((string)json["default"]) : controller.States.FirstOrDefault();
            foreach (JObject transitionJson in json["transitions"] as JArray ?? new JArray())
            {
                var from = (string)transitionJson["from"] ?? "Any";
                var transition = new Transition
                {
                    From = from == "Any" ? null : Named(from),
                    To = Named((string)transitionJson["to"] ?? throw Bad($"a transition from '{from}' has no 'to'")),
                    ExitTime = (float?)transitionJson["exitTime"],
                    ToSelf = (bool?)transitionJson["canTransitionToSelf"] ?? false
                };
                foreach (var token in transitionJson["conditions"] as JArray ?? new JArray())
                {
                    var conditionJson = token as JObject ?? new JObject { ["parameter"] = token };
                    var parameterName = (string)conditionJson["parameter"];
                    var mode = (string)conditionJson["mode"] ?? "If";
                    if (!new[] { "If", "IfNot", "Greater", "Less", "Equals", "NotEqual" }.Contains(mode))
                        throw Bad($"unknown condition mode '{mode}' (If, IfNot, Greater, Less, Equals or NotEqual)");
                    transition.Conditions.Add(new Condition
                    {
                        Parameter = controller.Parameters.FirstOrDefault(p => p.name == parameterName) ?? throw Bad($"a condition names the undeclared parameter '{parameterName}'"),
                        Hash = Animator.StringToHash(parameterName),
                        Mode = mode,
                        Value = (float?)conditionJson["value"] ?? 0f
                    });
                }
                controller.Transitions.Add(transition);
            }
            var stable = controller.Transitions.Where(t => t.From == null).Concat(controller.Transitions.Where(t => t.From != null)).ToList();
            controller.Transitions.Clear();
            controller.Transitions.AddRange(stable);
            return controller;
        }

        internal State Find(int hash) => States.FirstOrDefault(s => s.Hash == hash || s.FullHash == hash);
    }

    public class Animator : Behaviour
    {
        private static readonly List<Animator> s_animators = new List<Animator>();
        private static bool s_hooked, s_resetHooked;

        [SerializeField] private string m_controller;
        private RuntimeAnimatorController m_runtimeController;
        [NonSerialized] private bool m_loaded;
        [NonSerialized] private readonly Dictionary<int, Parameter> m_parameters = new Dictionary<int, Parameter>();
        [NonSerialized] private readonly Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> m_behaviours =
            new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();
        [NonSerialized] private RuntimeAnimatorController.State m_state, m_pending;
        [NonSerialized] private float m_time, m_pendingTime;

        private sealed class Parameter
        {
            public double Value;
        }

        public Animator()
        {
            s_animators.Add(this);
            if (s_hooked)
                return;
            s_hooked = true;
            PlayerLoop.Updated += UpdateAll;
            if (!s_resetHooked)
            {
                s_resetHooked = true;
                PlayerLoop.Resetting += () =>
                {
                    s_hooked = false;
                    s_animators.Clear();
                };
            }
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void SetTrigger(string name) => Set(StringToHash(name), 1);
        public void SetTrigger(int id) => Set(id, 1);
        public void SetBool(string name, bool value) => Set(StringToHash(name), value ? 1 : 0);
        public void SetInteger(string name, int value) => Set(StringToHash(name), value);
        public void SetInteger(int id, int value) => Set(id, value);
        public void SetFloat(string name, float value) => Set(StringToHash(name), value);
        public void SetFloat(int id, float value) => Set(id, value);
        public int GetInteger(string name) => (int)Get(StringToHash(name));

        // The state switches on the Animator's next update; normalizedTime (when given) sets its time.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => PlayState(stateName, StringToHash(stateName), normalizedTime);

        public T GetBehaviour<T>() where T : StateMachineBehaviour => GetBehaviours<T>().FirstOrDefault();

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour =>
            (Controller?.States ?? new List<RuntimeAnimatorController.State>()).SelectMany(BehavioursOf).OfType<T>().ToArray();

        // One step of the state machine by deltaTime seconds, as the player loop does once a frame.
        public void Update(float deltaTime)
        {
            var controller = Controller;
            if (m_state == null || m_pending != null)
            {
                var next = m_pending ?? controller?.DefaultState;
                if (next != null)
                    Switch(next, m_pending != null ? m_pendingTime : 0f);
                return;
            }
            m_time += deltaTime * m_state.Speed;
            var transition = controller?.Transitions.FirstOrDefault(Fires);
            if (transition != null)
            {
                foreach (var condition in transition.Conditions.Where(c => c.Parameter.type == AnimatorControllerParameterType.Trigger))
                    if (Parameters.TryGetValue(condition.Hash, out var trigger))
                        trigger.Value = 0;
                // The switch is immediate, with no transition duration: the old state exits and
                // the new one enters in the same step, whereas Unity blends over the transition's
                // duration and calls exit at its end.
                Switch(transition.To, 0f);
                return;
            }
            var current = m_state;
            foreach (var behaviour in BehavioursOf(current))
                PlayerLoop.Safe(() => behaviour.OnStateUpdate(this, default, 0));
        }

        private static void UpdateAll()
        {
            s_animators.RemoveAll(a => a is null || a.m_destroyed);
            foreach (var animator in s_animators.ToList())
                if (!animator.m_destroyed && animator.isActiveAndEnabled)
                    PlayerLoop.Safe(() => animator.Update(Time.deltaTime));
        }

        private RuntimeAnimatorController Controller
        {
            get
            {
                if (m_loaded)
                    return m_runtimeController;
                m_loaded = true;
                if (m_runtimeController is null && !string.IsNullOrEmpty(m_controller))
                {
                    try
                    {
                        m_runtimeController = RuntimeAnimatorController.Load(m_controller);
                        if (m_runtimeController is null)
                            Debug.LogWarning($"Animator on '{name}': no controller asset '{m_controller}' (Assets/{m_controller}.json)");
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                foreach (var parameter in m_runtimeController?.Parameters ?? new List<AnimatorControllerParameter>())
                {
                    double initial = parameter.type == AnimatorControllerParameterType.Float ? parameter.defaultFloat
                        : parameter.type == AnimatorControllerParameterType.Int ? parameter.defaultInt : parameter.defaultBool ? 1 : 0;
                    m_parameters[parameter.nameHash] = new Parameter { Value = initial };
                }
                return m_runtimeController;
            }
        }

        private Dictionary<int, Parameter> Parameters
        {
            get
            {
                _ = Controller;
                return m_parameters;
            }
        }

        /// <summary>
        /// An id the controller lacks gets a new entry here, so it can be read back and tested;
        /// Unity's Animator logs that the parameter does not exist and keeps no value.
        /// </summary>
        private void Set(int id, double value)
        {
            if (!Parameters.TryGetValue(id, out var parameter))
                m_parameters[id] = parameter = new Parameter();
            parameter.Value = value;
        }

        private double Get(int id) => Parameters.TryGetValue(id, out var parameter) ? parameter.Value : 0;

        private void PlayState(string name, int hash, float normalizedTime)
        {
            var controller = Controller;
            var state = controller == null ? new RuntimeAnimatorController.State(name, hash) : controller.Find(hash);
            if (state == null)
            {
                Debug.LogWarning($"Animator.Play on '{this.name}': state '{name ?? hash.ToString()}' could not be found");
                return;
            }
            float time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * state.Length;
            if (m_pending == null && m_state != null && m_state.Hash == state.Hash)
            {
                if (!float.IsNegativeInfinity(normalizedTime))
                    m_time = time;
                return;
            }
            m_pending = state;
            m_pendingTime = time;
        }

        private void Switch(RuntimeAnimatorController.State next, float time)
        {
            var old = m_state;
            m_pending = null;
            if (old != null)
                foreach (var behaviour in BehavioursOf(old))
                    PlayerLoop.Safe(() => behaviour.OnStateExit(this, default, 0));
            m_state = next;
            m_time = time;
            foreach (var behaviour in BehavioursOf(next))
                PlayerLoop.Safe(() => behaviour.OnStateEnter(this, default, 0));
        }

        private bool Fires(RuntimeAnimatorController.Transition transition) =>
            (transition.From == null ? transition.To != m_state || transition.ToSelf : transition.From == m_state)
            && (transition.ExitTime == null || NormalizedTime(m_state, m_time) >= transition.ExitTime)
            && transition.Conditions.All(Holds);

        private bool Holds(RuntimeAnimatorController.Condition condition)
        {
            double value = Get(condition.Hash);
            return condition.Mode switch
            {
                "If" => value != 0,
                "IfNot" => value == 0,
                "Greater" => value > condition.Value,
                "Less" => value < condition.Value,
                "Equals" => value == condition.Value,
                _ => value != condition.Value
            };
        }

        private StateMachineBehaviour[] BehavioursOf(RuntimeAnimatorController.State state)
        {
            if (state.Behaviours.Count == 0)
                return new StateMachineBehaviour[0];
            if (!m_behaviours.TryGetValue(state, out var behaviours))
                m_behaviours[state] = behaviours = state.Behaviours.Select(t => (StateMachineBehaviour)ScriptableObject.CreateInstance(t)).ToArray();
            return behaviours;
        }

        private static float NormalizedTime(RuntimeAnimatorController.State state, float time) => state.Length > 0f ? time / state.Length : 0f;
    }
}
