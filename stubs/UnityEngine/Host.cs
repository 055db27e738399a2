// Stand-in for Unity's player loop and scene loading: a frame runs Awake/Start, Update,
// coroutines, end-of-frame destroys and a pending scene load, on a simulated clock. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Milliseconds a frame advances the clock.</summary>
        public const int FrameMs = 100;
        /// <summary>Builds each scene, by build index, as its scene file would hold it.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quitting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static long time;
        internal static int? sceneToLoad;

        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.transform.parent is null); } }

        static IEnumerable<MonoBehaviour> Active()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList().Where(b => !b.destroyed && b.gameObject.activeInHierarchy);
        }

        static void Lifecycle()
        {
            foreach (MonoBehaviour b in Active().Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in Active().Where(b => !b.started)) { b.started = true; b.Call("Start"); }
        }

        public static void Frame()
        {
            time += FrameMs;
            Lifecycle();
            foreach (MonoBehaviour b in Active().Where(b => b.started)) b.Call("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) coroutines.Remove(c);
                else if (time >= c.resumeAt) c.Step();
            }
            foreach (Object o in toDestroy.ToList()) Remove(o);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                foreach (GameObject g in objects.ToList()) Remove(g);
                coroutines.Clear();
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                scenes[index]();
                Console.WriteLine("scene " + index + " loaded");
            }
            Lifecycle();
            Input.touches = new Touch[0];
            Input.keyDown = null;
        }

        internal static void Remove(Object o)
        {
            o.destroyed = true;
            if (!(o is GameObject g)) return;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.SetParent(null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object goes and the scene is built again; statics stay.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }
    }
}
