// A plain stand-in for the Unity engine's own loop, driven by the host program: it keeps the
// scene's objects, sends the scripts their messages and carries out what they ask for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene builders, one per build index.
        public static readonly List<Action> scenes = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static int sceneToLoad = -1;
        internal static int activeScene;
        static bool loading;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float due;

            // Runs to the next yield, or drops the coroutine when it ends or, logged, throws.
            public void Resume()
            {
                bool more = false;
                try
                {
                    more = steps.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
                if (!more)
                {
                    routines.Remove(this);
                    return;
                }
                // Only WaitForSeconds waits here; any other yielded value, a nested IEnumerator
                // included, just resumes next frame, where Unity runs a yielded coroutine and
                // waits for it to finish.
                due = Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2f);
            }
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public float due, rate;
        }

        static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static bool Due(float due) => due <= Time.time + 1e-4f;

        // One frame of 1/60 s.
        public static void Step()
        {
            if (sceneToLoad >= 0)
            {
                Load();
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            Physics.Simulate();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (Runs(behaviour) && behaviour.started)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (Due(routine.due) && routines.Contains(routine))
                {
                    routine.Resume();
                }
            }
            foreach (Repeat repeat in repeats.ToArray())
            {
                while (repeats.Contains(repeat) && repeat.owner.gameObject.activeInHierarchy && Due(repeat.due))
                {
                    repeat.due += repeat.rate;
                    repeat.owner.Send(repeat.method.Name);
                }
            }
            for (int i = doomed.FindIndex(d => Due(d.due)); i >= 0; i = doomed.FindIndex(d => Due(d.due)))
            {
                Object target = doomed[i].target;
                doomed.RemoveAt(i);
                Kill(target);
            }
            Time.time += Time.deltaTime;
            Input.Roll();
        }

        // Steps until that much game time has passed.
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (!Due(end))
            {
                Step();
            }
        }

        static void Load()
        {
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Kill(gameObject);
            }
            doomed.Clear();
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            loading = true;
            scenes[activeScene]();
            loading = false;
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Wake(gameObject);
            }
        }

        // Awake for every component of an object that is active in the hierarchy, its children too.
        internal static void Wake(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            // Only Awake is sent: this stub never sends OnEnable or OnDisable, which Unity sends
            // after Awake, on SetActive and on enabling or disabling a script.
            foreach (Component component in gameObject.components.ToArray().Where(c => !c.awoken))
            {
                component.awoken = true;
                (component as MonoBehaviour)?.Send("Awake");
            }
            foreach (Transform child in gameObject.transform)
            {
                Wake(child.gameObject);
            }
        }

        static void Kill(Object target)
        {
            if (!target)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Kill(child.gameObject);
                }
                foreach (Component component in gameObject.components.ToArray())
                {
                    Kill(component);
                }
                gameObject.transform.parent = null;
                objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                (component as MonoBehaviour)?.Send("OnDestroy");
                component.gameObject.components.Remove(component);
                behaviours.Remove(component as MonoBehaviour);
                routines.RemoveAll(r => r.owner == component);
                repeats.RemoveAll(r => r.owner == component);
            }
            target.destroyed = true;
        }
    }

    public partial class MonoBehaviour
    {
        // Runs the coroutine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing in this stub, where Unity's StartCoroutine returns a Coroutine that
            // can be yielded or stopped.
            Engine.Routine running = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(running);
            running.Resume();
        }

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = Method(methodName), due = Time.time + time, rate = repeatRate });
        }
    }

    // The keyboard and mouse, as the host sets them.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>
        /// Gives the set value at once, where Unity eases Horizontal and Vertical toward a key's
        /// value over several frames; an axis never set reads 0 here, while Unity throws for an
        /// axis not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        internal static void Roll() => heldBefore = new HashSet<KeyCode>(held);
    }
}
