// Stand-in for what a Unity scene and the engine's player loop do: it makes objects, sets their
// serialized fields as a scene would, runs frames and gives the player's input. Only the example
// and the tests use it.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Host
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Destroys the whole scene and clears the engine's state; the saved prefs stay for a restart.
        public static void Reset(bool clearPrefs = true)
        {
            foreach (var go in GameObject.all.ToList()) Object.Destroy(go);
            EndFrame();
            GameObject.all.Clear();
            Coroutine.running.Clear();
            if (clearPrefs) PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0;
            Input.mousePosition = Vector3.zero;
            Input.held = Input.down = Input.up = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            GUILayout.typed.Clear();
            GUILayout.clicked.Clear();
        }

        // Builds a scene: Awake and OnEnable run once every object and field is set.
        public static void Load(Action build)
        {
            int before = GameObject.all.Count;
            Object.deferMessages++;
            try { build(); }
            finally { Object.deferMessages--; }
            foreach (var go in GameObject.all.Skip(before).Where(g => !g.transform.parent && !g.isAsset).ToList()) go.SendActivation(go.activeInHierarchy);
        }

        public static GameObject Obj(string name, GameObject parent = null, bool ui = false, bool active = true)
        {
            var go = new GameObject(name, null) { active = active };
            go.transform = ui ? go.AddComponent<RectTransform>() : go.AddComponent<Transform>();
            if (parent) go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A prefab: an object outside the scene that only Instantiate brings in.
        public static GameObject Prefab(string name)
        {
            var go = Obj(name);
            go.isAsset = true;
            return go;
        }

        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            var c = go.AddComponent<T>();
            for (int i = 0; i + 1 < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
            return c;
        }

        public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

        public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);


        static FieldInfo Field(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static Sprite Sprite(string name) => new Sprite { name = name };
        public static AudioClip Clip(string name) => new AudioClip { name = name };

        // One frame of the player loop: Start, Update, tweens, coroutines, end of frame.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MainThread.Run(0);
            var scripts = Scripts().ToList();
            foreach (var mb in scripts.Where(m => !m.started && Live(m)))
            {
                mb.started = true;
                mb.Send("Start");
            }
            foreach (var mb in scripts.Where(m => m.started && Live(m))) mb.Send("Update");
            MainThread.Run(deltaTime);
            Coroutine.Resume(false);
            Coroutine.Resume(true);
            EndFrame();
            Input.down = Input.up = false;
        }

        // Runs frames for the given seconds of game time; realTime also waits them out on the
        // wall clock, for the scripts that read DateTime.Now.
        public static void Run(float seconds, bool realTime = false, float deltaTime = 1f / 60f)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime)
            {
                Frame(deltaTime);
                if (realTime && DateTime.Now < end) Thread.Sleep(TimeSpan.FromSeconds(Math.Min(deltaTime, (end - DateTime.Now).TotalSeconds)));
            }
        }

        static System.Collections.Generic.IEnumerable<MonoBehaviour> Scripts() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void EndFrame()
        {
            while (Object.pendingDestroy.Count > 0)
            {
                var o = Object.pendingDestroy[0];
                Object.pendingDestroy.RemoveAt(0);
                if (!o) continue;
                if (o is GameObject go)
                {
                    var scripts = go.GetComponentsInChildren<MonoBehaviour>(true);
                    foreach (var mb in scripts.Where(m => m.awoken && m.enabled && m.gameObject.activeInHierarchy)) mb.Send("OnDisable");
                    foreach (var c in go.GetComponentsInChildren<Component>(true)) c.destroyed = c.gameObject.destroyed = true;
                    foreach (var mb in scripts.Where(m => m.awoken)) mb.Send("OnDestroy");
                    go.transform.parent?.children.Remove(go.transform);
                    GameObject.all.RemoveAll(g => g.destroyed);
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour mb && mb.awoken) mb.Send("OnDestroy");
                }
                else o.destroyed = true;
            }
        }

        // Input: a press, drag or release of the mouse (and touch 0) at a world point, sent to
        // the object under it as OnMouseDown, OnMouseDrag and OnMouseUp, then a frame.
        public static void Press(GameObject target, Vector3 world) => Pointer(target, world, "OnMouseDown", true, true, false);
        public static void Drag(GameObject target, Vector3 world) => Pointer(target, world, "OnMouseDrag", true, false, false);
        public static void Release(GameObject target) => Pointer(target, null, "OnMouseUp", false, false, true);

        static void Pointer(GameObject target, Vector3? world, string message, bool held, bool down, bool up)
        {
            if (world.HasValue)
            {
                var screen = Camera.main.WorldToScreenPoint(world.Value);
                Input.mousePosition = new Vector3(screen.x, screen.y, 0);
            }
            Input.held = held;
            Input.down = down;
            Input.up = up;
            if (target && target.GetComponents<Collider2D>().Any(c => c.enabled)) Send(target, message);
            Frame();
        }

        public static void Trigger(GameObject target, Collider2D other) => Send(target, "OnTriggerEnter2D", other);

        static void Send(GameObject target, string message, params object[] args)
        {
            if (!target || !target.activeInHierarchy) return;
            foreach (var mb in target.GetComponents<MonoBehaviour>().Where(m => m.enabled)) mb.Send(message, args);
        }

        // A click on a UI Button: its onClick runs if it is active and interactable.
        public static void Click(GameObject target)
        {
            var button = target.GetComponent<Button>();
            if (button.gameObject.activeInHierarchy && button.interactable) button.onClick.Invoke();
        }

        // IMGUI: text typed into the field that follows a label, a click on a button, a pass.
        public static void Type(string label, string text) => GUILayout.typed[label] = text;
        public static void ClickGui(string button) => GUILayout.clicked.Add(button);

        public static void Gui(MonoBehaviour menu)
        {
            menu.Send("OnGUI");
            GUILayout.clicked.Clear();
        }
    }
}
