// Stand-in for Unity's Animator (parameters as plain state; host-given clip events sent like animation events; used by the player, mobs, pets and UI animations).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // One event a clip would fire: `parameter` is "Name" or "Name=value" (int or bool value), `time` seconds of animator time after it is set.
    [Serializable]
    public class ClipEvent
    {
        public string parameter;
        public float time;
        public string method;
        public object arg;
        internal int Hash { get { int i = parameter.IndexOf('='); return Animator.StringToHash(i < 0 ? parameter : parameter.Substring(0, i)); } }
        internal string Value { get { int i = parameter.IndexOf('='); return i < 0 ? null : parameter.Substring(i + 1).Trim(); } }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool fireEvents = true;
        public List<ClipEvent> clipEvents = new List<ClipEvent>();
        // Parameters whose transition cuts the running clips short (as an Any State transition, e.g. to a death clip): their pending events are dropped.
        public List<string> interrupting = new List<string>();

        sealed class Pending { public int hash; public float at; public ClipEvent ev; }
        sealed class State
        {
            public readonly Dictionary<int, object> values = new Dictionary<int, object>();
            public readonly List<Pending> pending = new List<Pending>();
            public float time, stateStart;
            public int stateHash;
        }
        static readonly ConditionalWeakTable<Animator, State> states = new ConditionalWeakTable<Animator, State>();
        static readonly List<Animator> ticking = new List<Animator>();
        State St { get { return states.GetValue(this, _ => new State()); } }

        // ---- host API ----
        public void AddClipEvent(string parameter, float time, string method, object arg = null)
        {
            var list = new List<ClipEvent>(clipEvents ?? new List<ClipEvent>());
            list.Add(new ClipEvent { parameter = parameter, time = time, method = method, arg = arg });
            clipEvents = list;
        }

        public static int StringToHash(string name) { return (int)Crc32.Of(System.Text.Encoding.UTF8.GetBytes(name ?? "")); }

        // ---- parameters ----
        T Get<T>(int id) { object v; return St.values.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
        void Set(int id, object v, bool always)
        {
            var st = St;
            object old;
            bool had = st.values.TryGetValue(id, out old);
            st.values[id] = v;
            if (always || !had || !Equals(old, v)) Changed(id, v);
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        /// <summary>
        /// The trigger is stored as true and never reset, unlike Unity, where a transition consumes
        /// it; here every call restarts the clip events for that parameter.
        /// </summary>
        public void SetTrigger(int id) { Set(id, true, true); }
        public void SetBool(string name, bool v) { SetBool(StringToHash(name), v); }
        public void SetBool(int id, bool v) { Set(id, v, false); }
        public void SetInteger(string name, int v) { SetInteger(StringToHash(name), v); }
        public void SetInteger(int id, int v) { Set(id, v, false); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetTime(double time) { St.pending.Clear(); }

        // A parameter changed (or a state was played): restart the schedule of its clip events.
        void Changed(int hash, object v)
        {
            var st = St;
            st.pending.RemoveAll(p => p.hash == hash || (interrupting ?? new List<string>()).Exists(n => StringToHash(n) == hash));
            st.stateHash = hash; st.stateStart = st.time;
            if (v is bool && !(bool)v) return;
            bool any = false;
            foreach (var e in clipEvents ?? new List<ClipEvent>())
            {
                if (e.Hash != hash) continue;
                string want = e.Value;
                if (want != null && !string.Equals(want, Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase)) continue;
                st.pending.Add(new Pending { hash = hash, at = st.time + e.time, ev = e });
                any = true;
            }
            if (any && !ticking.Exists(x => ReferenceEquals(x, this))) ticking.Add(this);
        }

        void Advance(float dt)
        {
            var st = St;
            st.time += dt * speed;
            while (true)
            {
                if (this == null || !enabled || !gameObject.activeInHierarchy) return;
                Pending next = null;
                foreach (var p in st.pending) if (p.at <= st.time + 1e-4f && (next == null || p.at < next.at)) next = p;
                if (next == null) return;
                st.pending.Remove(next);
                if (!fireEvents) continue;
                if (Msg.Send(gameObject, next.ev.method, next.ev.arg, SendMessageOptions.DontRequireReceiver, 0) == 0)
                    Debug.LogWarning("AnimationEvent '" + next.ev.method + "' on " + gameObject.name + " has no receiver");
            }
        }

        // Called by EngineHost each frame after coroutines, with the frame's scaled deltaTime.
        internal static void Tick(float dt)
        {
            foreach (var a in ticking.ToArray())
            {
                if (a == null) { ticking.RemoveAll(x => ReferenceEquals(x, a)); continue; }
                var st = a.St;
                if (!a.gameObject.activeInHierarchy) { st.pending.Clear(); }
                else if (a.enabled) a.Advance(dt);
                if (st.pending.Count == 0) ticking.RemoveAll(x => ReferenceEquals(x, a));
            }
        }
    }

    internal static class Crc32
    {
        static uint[] table;
        internal static uint Of(byte[] data, int start = 0, int count = -1)
        {
            if (table == null)
            {
                var t = new uint[256];
                for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[i] = c; }
                table = t;
            }
            if (count < 0) count = data.Length - start;
            uint crc = 0xFFFFFFFFu;
            for (int i = start; i < start + count; i++) crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
