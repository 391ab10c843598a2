// The frame loop of the plain stand-in for the Unity engine (see UnityEngine.cs); the host runs it
// one frame, Time.fixedDeltaTime of game time, at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.PlayerLoop
{
    public static class Engine
    {
        // The live objects, oldest first: the loaded scene's and those kept by DontDestroyOnLoad.
        public static List<GameObject> objects = new();
        internal static HashSet<GameObject> destroyed = new();
        static List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = new();
        static HashSet<(Collider2D, Collider2D)> contacts = new();
        static int frame;

        // Back to a program that has run no frame, as the host starts.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            waiting.Clear();
            contacts.Clear();
            frame = 0;
            SceneManager.activeScene = SceneManager.pending = null;
            Input.mouseHeld = false;
            Input.Poll();
            Application.quitRequested = false;
        }

        public static List<T> All<T>()
        {
            return objects.SelectMany(o => o.components).OfType<T>().ToList();
        }

        public static void Frame()
        {
            if (SceneManager.pending != null)
            {
                Remove(o => !o.keep);
                SceneManager.activeScene = SceneManager.pending;
                SceneManager.pending = null;
                objects.AddRange(SceneManager.layout(SceneManager.activeScene));
            }
            Input.Poll();
            List<MonoBehaviour> starting;
            while ((starting = All<MonoBehaviour>().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour behaviour in starting)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Step();
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
            {
                Send(behaviour, "Update");
            }
            foreach (var due in waiting.FindAll(w => w.frame <= frame))
            {
                waiting.Remove(due);
                Continue(due.owner, due.routine);
            }
            Remove(destroyed.Contains);
            destroyed.Clear();
            frame++;
        }

        // Gravity, drag and velocity move each awake body, then each body's behaviours hear of
        // every collider that its own has begun to overlap.
        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in All<Rigidbody2D>().FindAll(b => b.awake))
            {
                body.velocity = (body.velocity + Physics2D.gravity * body.gravityScale * dt) * (1 / (1 + dt * body.drag));
                body.transform.position = (Vector2)body.transform.position + body.velocity * dt;
            }
            List<Collider2D> colliders = All<Collider2D>();
            foreach (Collider2D own in colliders.FindAll(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (Collider2D other in colliders)
                {
                    if (other == own || !own.Overlaps(other))
                    {
                        contacts.Remove((own, other));
                    }
                    else if (contacts.Add((own, other)))
                    {
                        foreach (MonoBehaviour behaviour in own.gameObject.components.OfType<MonoBehaviour>())
                        {
                            Send(behaviour, "OnTriggerEnter2D", other);
                        }
                    }
                }
            }
        }

        static void Remove(Predicate<GameObject> gone)
        {
            objects.RemoveAll(gone);
            waiting.RemoveAll(w => gone(w.owner.gameObject));
        }

        internal static object Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return found?.Invoke(behaviour, args);
        }

        // Runs a coroutine to its next yield, a WaitForSeconds, and keeps it until that has passed.
        internal static void Continue(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float seconds = ((WaitForSeconds)routine.Current).seconds;
                waiting.Add((owner, routine, frame + (int)Math.Round(seconds / Time.fixedDeltaTime)));
            }
        }
    }
}
