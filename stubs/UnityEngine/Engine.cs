// Stand-in for the Unity engine's player loop and scene manager: the host registers the scenes and
// runs frames; each frame loads a pending scene, starts new scripts, moves bodies, calls Update,
// resumes coroutines, plays animations and audio, calls OnGUI and carries out the destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances by this fixed 1/30 s, unlike Unity, where the frame time follows
        /// the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 30;
        public static Action<string> Output = Console.WriteLine;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static string pendingLevel;
        internal static string loadedLevel = "";
        internal static int frameCount;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Reset()
        {
            objects.Clear();
            sceneNames.Clear();
            builders.Clear();
            doomed.Clear();
            routines.Clear();
            pendingLevel = null;
            loadedLevel = "";
            frameCount = 0;
            PlayerPrefs.Reset();
            Physics.Reset();
            SetInput(false, false, Vector3.zero);
        }

        // Scenes are numbered in the order they are added.
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders[name] = build;
        }

        // Takes a built object out of the scene, to be used as a prefab by Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        public static void SetInput(bool down, bool up, Vector3 position, params Touch[] touches)
        {
            Input.buttonDown = down;
            Input.buttonUp = up;
            Input.pointer = position;
            Input.touches = touches;
        }

        // Objects active in their hierarchy, the loaded scene's before those kept across loads.
        public static IEnumerable<GameObject> Live()
        {
            List<GameObject> kept = new List<GameObject>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (go.transform.root.gameObject.kept)
                    kept.Add(go);
                else
                    yield return go;
            }
            foreach (GameObject go in kept)
                yield return go;
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T)
                        yield return (T)c;
                }
            }
        }

        public static void Frame()
        {
            if (pendingLevel != null)
                LoadPending();
            StartPending();
            // Physics steps once per frame by the frame time here, unlike Unity, which runs fixed
            // steps of its own interval before Update, none, one or several in a frame.
            Physics.Step(FrameTime);
            CallStarted("Update");
            StepRoutines();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Animation)
                        ((Animation)c).Tick(FrameTime);
                    else if (c is AudioSource)
                        ((AudioSource)c).Tick(FrameTime);
                }
            }
            CallStarted("OnGUI");
            DestroyPending();
            SetInput(false, false, Input.pointer);
            frameCount++;
        }

        private static void CallStarted(string name)
        {
            foreach (MonoBehaviour b in new List<MonoBehaviour>(Live<MonoBehaviour>()))
            {
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, name);
            }
        }

        private static void LoadPending()
        {
            string scene = sceneNames.Find(n => string.Equals(n, pendingLevel, StringComparison.OrdinalIgnoreCase));
            if (scene == null)
            {
                Output("error no scene " + pendingLevel);
                pendingLevel = null;
                return;
            }
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                    DestroyNow(go);
            }
            loadedLevel = scene;
            Output("scene " + scene);
            int first = objects.Count;
            builders[scene]();
            AwakeFrom(first);
            foreach (MonoBehaviour b in new List<MonoBehaviour>(Live<MonoBehaviour>()))
            {
                if (b.gameObject.transform.root.gameObject.kept)
                    Call(b, "OnLevelWasLoaded", sceneNames.IndexOf(scene));
            }
        }

        // Awake runs once, when the object is first active in its hierarchy.
        private static void AwakeFrom(int first)
        {
            foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour)
                        Awake((MonoBehaviour)c);
                }
            }
        }

        private static void Awake(MonoBehaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            Call(b, "Awake");
        }

        // Scripts made or activated during Start are started in the same frame.
        private static void StartPending()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in new List<MonoBehaviour>(Live<MonoBehaviour>()))
                {
                    if (b.started || b.destroyed || !b.gameObject.activeInHierarchy)
                        continue;
                    any = true;
                    Awake(b);
                    b.started = true;
                    IEnumerator routine = Call(b, "Start") as IEnumerator;
                    if (routine != null)
                        Resume(b, routine);
                }
            }
        }

        // A coroutine goes on to its next yield; one waiting on a WWW waits until it is done.
        private static bool Resume(MonoBehaviour b, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Output("error " + b.GetType().Name + " coroutine: " + e.Message);
                return false;
            }
            routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
            return true;
        }

        private static void StepRoutines()
        {
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in routines.ToArray())
            {
                if (r.Key.destroyed)
                {
                    routines.Remove(r);
                    continue;
                }
                // Only a WWW holds a coroutine back: any other yielded value, a WaitForSeconds
                // included, lets it go on in the next frame, unlike Unity, which waits out the
                // seconds.
                WWW www = r.Value.Current as WWW;
                // A coroutine of an inactive object is kept and goes on once the object is active
                // again, unlike Unity, which stops the coroutines of a deactivated object.
                if (!r.Key.gameObject.activeInHierarchy || (www != null && !www.isDone))
                    continue;
                routines.Remove(r);
                Resume(r.Key, r.Value);
            }
        }

        internal static GameObject Instantiate(GameObject original, Vector3? position)
        {
            int first = objects.Count;
            GameObject clone = Clone(original, null);
            clone.name = original.name + "(Clone)";
            if (position.HasValue)
                clone.transform.position = position.Value;
            AwakeFrom(first);
            return clone;
        }

        private static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component cc = c.Copy();
                cc.gameObject = copy;
                cc.destroyed = false;
                if (cc is MonoBehaviour)
                {
                    ((MonoBehaviour)cc).awoken = false;
                    ((MonoBehaviour)cc).started = false;
                }
                copy.components.Add(cc);
            }
            foreach (Transform child in source.transform.children.ToArray())
                Clone(child.gameObject, copy.transform);
            return copy;
        }

        // Takes effect at the end of the frame; null is ignored.
        internal static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj.destroyed)
                doomed.Add(obj);
        }

        private static void DestroyPending()
        {
            Object[] now = doomed.ToArray();
            doomed.Clear();
            foreach (Object obj in now)
            {
                if (obj.destroyed)
                    continue;
                if (obj is GameObject)
                {
                    DestroyNow((GameObject)obj);
                    continue;
                }
                Component c = (Component)obj;
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
                    Call((MonoBehaviour)c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
                    Call((MonoBehaviour)c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent = null;
        }

        // Callbacks are found by name, private or public.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            string key = b.GetType().FullName + "." + name + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = b.GetType(); t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == args.Length)
                            method = m;
                    }
                }
                methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Output("error " + b.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + " " + e.InnerException.Message);
                return null;
            }
        }
    }
}
