// A plain stand-in for Unity's frame loop, not Unity: the host drives it one frame at a time and
// it calls the scripts' messages by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new();
        static readonly HashSet<(GameObject, GameObject)> touching = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new();
        static int frame;

        // Starts afresh: removes every object, kept ones too, and builds the named scene.
        public static void Begin(string sceneName)
        {
            foreach (var go in scene) go.destroyed = true;
            routines.Clear();
            Load(sceneName);
        }

        // Sets a script's serialized field, as Unity's inspector does.
        public static T Set<T>(this T target, string field, object value) where T : Component
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        // Puts an object into the scene, where it wakes.
        public static GameObject Spawn(GameObject go)
        {
            scene.Add(go);
            foreach (var b in Live(new[] { go })) Call(b, "Awake");
            return go;
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Live(scene.ToArray())) if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once each frame in this stub, while Unity may run it several times
            // or not at all in one frame.
            foreach (var b in Live(scene.ToArray())) if (b.started) Call(b, "FixedUpdate");
            Collide();
            foreach (var b in Live(scene.ToArray())) if (b.started) Call(b, "Update");
            foreach (var r in routines.ToArray())
                if (r.frame <= frame && !r.owner.Gone)
                {
                    routines.Remove(r);
                    Resume(r.owner, r.routine);
                }
            Input.buttonsDown.Clear();
            if (SceneManager.next is string next)
            {
                SceneManager.next = null;
                Load(next);
            }
            else Sweep();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            // Waits become whole frames at 0.02 seconds, at least one, so 0.5 seconds is 25
            // frames; Unity measures scaled time instead.
            routines.Add((owner, routine, frame + Math.Max(1, (int)Math.Round(wait / Time.deltaTime))));
        }

        static void Load(string sceneName)
        {
            foreach (var go in scene) go.destroyed |= !go.kept;
            Sweep();
            SceneManager.activeScene = sceneName;
            SceneManager.scenes[sceneName]();
        }

        static void Sweep()
        {
            scene.RemoveAll(go => go.destroyed);
            touching.RemoveWhere(pair => pair.Item1.destroyed || pair.Item2.destroyed);
            routines.RemoveAll(r => r.owner.Gone);
        }

        // The scripts of objects that are not destroyed, checked as each one is reached.
        static IEnumerable<MonoBehaviour> Live(GameObject[] objects)
        {
            foreach (var go in objects)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!go.destroyed) yield return b;
        }

        static void Call(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        // Boxes that start to overlap tell the scripts of both objects.
        static void Collide()
        {
            var boxes = scene.Where(go => go.GetComponent<BoxCollider2D>() is not null).ToArray();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    // Any two boxes report a collision in this stub, while Unity sends
                    // OnCollisionEnter2D only when a Rigidbody2D takes part.
                    if (!Overlap(boxes[i], boxes[j])) touching.Remove(pair);
                    else if (!boxes[i].destroyed && !boxes[j].destroyed && touching.Add(pair))
                    {
                        foreach (var b in Live(new[] { boxes[i] })) Call(b, "OnCollisionEnter2D", new Collision2D { gameObject = boxes[j] });
                        foreach (var b in Live(new[] { boxes[j] })) Call(b, "OnCollisionEnter2D", new Collision2D { gameObject = boxes[i] });
                    }
                }
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            Vector3 s = a.GetComponent<BoxCollider2D>().size, t = b.GetComponent<BoxCollider2D>().size;
            return Math.Abs(p.x - q.x) * 2 < s.x + t.x && Math.Abs(p.y - q.y) * 2 < s.y + t.y;
        }
    }
}
