// Stand-in for the Unity engine's player loop: scenes, the frame loop with a fixed step of game
// time, the lifecycle calls, coroutines, Invoke, fades, and the scripts' task continuations, which
// run in the next frame: on a worker thread, as Unity's do, or on the loop when asked for the main
// thread. The host registers scenes, runs frames and passes input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Func<bool>> fades = new List<Func<bool>>();
        internal static bool building;
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly FrameScheduler scheduler = new FrameScheduler(true);
        internal static readonly FrameScheduler MainThread = new FrameScheduler(false);
        [ThreadStatic] internal static bool OffMainThread;

        internal static int Frame { get; private set; }

        public static bool QuitRequested { get; internal set; }

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>Destroys the scene's objects but those kept on load, builds the new scene, then wakes it.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var obj in objects.Where(o => !o.Subtree().Concat(Ancestors(o)).Any(a => a.dontDestroy)).ToList())
            {
                Destroy(obj);
            }
            var first = objects.Count;
            building = true;
            scenes[sceneName]();
            building = false;
            foreach (var obj in objects.Skip(first).ToList())
            {
                if (obj.activeInHierarchy)
                {
                    Wake(obj);
                }
            }
        }

        /// <summary>Runs frames until the given span of game time has passed or the game quits.</summary>
        public static void Run(float seconds)
        {
            var count = Math.Max(1, (int)Math.Round(seconds / Step));
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        /// <summary>Runs an action of the host (a tap, a gesture) on the loop's scheduler, as Unity runs input.</summary>
        public static void Do(Action action)
        {
            var task = new Task(action);
            task.Start(scheduler);
            scheduler.Execute(task);
            if (task.IsFaulted)
            {
                Debug.LogError(task.Exception.InnerException);
            }
        }

        /// <summary>Forgets every object, scene and pending call, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (var obj in objects.ToList())
            {
                Destroy(obj);
            }
            scenes.Clear();
            scheduler.Take();
            MainThread.Take();
            fades.Clear();
            pendingScene = null;
            QuitRequested = false;
            Frame = 0;
            Input.Clear();
        }

        private static IEnumerable<GameObject> Ancestors(GameObject obj)
        {
            for (var t = obj.transform.parent; t != null; t = t.parent)
            {
                yield return t.gameObject;
            }
        }

        private static void Destroy(GameObject obj)
        {
            if (obj.activeInHierarchy)
            {
                Call(obj, "OnDisable");
            }
            Call(obj, "OnDestroy");
            objects.Remove(obj);
            routines.RemoveAll(r => r.owner.gameObject == obj);
            invokes.RemoveAll(i => i.owner.gameObject == obj);
        }

        private static void RunFrame()
        {
            scheduler.RunQueued();
            MainThread.RunQueued();
            Do(FrameBody);
        }

        private static void FrameBody()
        {
            Frame++;
            Input.BeginFrame();
            foreach (var behaviour in Behaviours().Where(b => b.awoken && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Resume(true);
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Send(behaviour, "Update");
            }
            foreach (var invocation in invokes.Where(i => i.frame <= Frame).ToList())
            {
                invokes.Remove(invocation);
                Send(invocation.owner, invocation.method);
            }
            Resume(false);
            fades.RemoveAll(fade => !fade());
            Input.EndFrame();
            if (pendingScene != null)
            {
                var sceneName = pendingScene;
                pendingScene = null;
                LoadScene(sceneName);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        private static void Resume(bool fixedStep)
        {
            foreach (var coroutine in routines.Where(c => c.fixedStep == fixedStep && c.frame <= Frame).ToList())
            {
                coroutine.Step();
            }
            routines.RemoveAll(c => c.done);
        }

        /// <summary>The frame at which a wait of this many seconds, begun now, is over.</summary>
        internal static int FrameAfter(float seconds)
        {
            return Frame + Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4));
        }

        /// <summary>Awakes the object's scripts on their first activation, and enables them on each.</summary>
        internal static void Wake(GameObject obj)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Call(GameObject obj, string method)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
            {
                Send(behaviour, method);
            }
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is logged, as Unity does.</summary>
        private static void Send(MonoBehaviour behaviour, string method)
        {
            for (var type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Queues what is scheduled on it until the loop runs it, in the next frame. The loop itself
        /// runs in a task of the worker one, so a continuation given no scheduler lands there and
        /// runs on a worker thread, joined before the frame goes on, as Unity's run on the pool.
        /// </summary>
        internal class FrameScheduler : TaskScheduler
        {
            private readonly List<Task> queue = new List<Task>();
            private readonly bool worker;

            public FrameScheduler(bool worker)
            {
                this.worker = worker;
            }

            protected override void QueueTask(Task task)
            {
                queue.Add(task);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return false;
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                return queue.ToList();
            }

            public List<Task> Take()
            {
                var tasks = queue.ToList();
                queue.Clear();
                return tasks;
            }

            /// <summary>Runs a task of the loop's own, here on the main thread.</summary>
            public void Execute(Task task)
            {
                queue.Remove(task);
                TryExecuteTask(task);
            }

            public void RunQueued()
            {
                foreach (var task in Take())
                {
                    if (!worker)
                    {
                        TryExecuteTask(task);
                        continue;
                    }
                    var thread = new Thread(() => { OffMainThread = true; TryExecuteTask(task); });
                    thread.Start();
                    thread.Join();
                }
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal bool fixedStep;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }

        /// <summary>Runs the enumerator up to its next yield and notes when it resumes.</summary>
        internal void Step()
        {
            while (!done)
            {
                bool moved;
                try
                {
                    moved = stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                var current = stack.Peek().Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                fixedStep = current is WaitForFixedUpdate;
                frame = current is WaitForSeconds wait ? Engine.FrameAfter(wait.seconds) : Engine.Frame + 1;
                return;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public static class Time
    {
        public static float deltaTime => Engine.Step;

        public static float fixedDeltaTime => Engine.Step;
    }
}
