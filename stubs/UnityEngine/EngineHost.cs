// Stand-in for the Unity engine's player loop, and the few members its host (the example program and
// the tests) drives it with: step a frame, press a button or key, touch an object, register a scene
// builder, list the live objects. Per frame, as Unity orders it: Start, Update, due Invoke calls,
// coroutines, LateUpdate, for active and enabled behaviours only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal struct PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly HashSet<object> _pressed = new HashSet<object>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static int _frame;
        internal static bool inFrame;

        public static void RegisterScene(string name, Action builder)
        {
            SceneManager.builders[name] = builder;
        }

        public static void PressMouseButton(int button)
        {
            _pressed.Add(button);
        }

        public static void PressKey(KeyCode key)
        {
            _pressed.Add(key);
        }

        /// <summary>The live objects, parents before children, in sibling order.</summary>
        public static IEnumerable<GameObject> objects
        {
            get
            {
                var list = new List<GameObject>();
                foreach (Transform root in roots.ToArray())
                {
                    Walk(root, list);
                }
                return list;
            }
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Walk(child, list);
            }
        }

        /// <summary>
        /// A touch on the object in the next frame, after Start and before Update, where Unity's event
        /// system delivers it: its pointer-down handlers, then its button if it takes clicks.
        /// </summary>
        public static void PointerDown(GameObject target)
        {
            _pressed.Add(target);
        }

        static void Deliver(GameObject target)
        {
            foreach (Component c in target.Components)
            {
                if (c is IPointerDownHandler handler)
                {
                    handler.OnPointerDown(new PointerEventData());
                }
            }
            Button button = target.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled && button.interactable)
            {
                // onClick runs on the touch itself, and handlers run whether or not they are
                // enabled, unlike Unity, whose button fires on a full click and whose event system
                // skips disabled handlers.
                button.onClick.Invoke();
            }
        }

        /// <summary>Removes every object, queued call and time; for tests that start from nothing.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            roots.Clear();
            invokes.Clear();
            _coroutines.Clear();
            _pressed.Clear();
            Input.down.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
        }

        public static void Step(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.down.UnionWith(_pressed);
            _pressed.Clear();
            inFrame = true;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (object pressed in new List<object>(Input.down))
            {
                if (pressed is GameObject target && target)
                {
                    Deliver(target);
                }
            }
            Run("Update");
            foreach (PendingInvoke due in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(due);
                if (due.owner)
                {
                    Call(due.owner, due.method);
                }
            }
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(co);
                }
                else if (co.frame < _frame && co.resumeAt <= Time.time)
                {
                    Advance(co);
                }
            }
            Run("LateUpdate");
            inFrame = false;
            Input.down.Clear();
            LoadPending();
        }

        static void Run(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, method);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        internal static void LoadPending()
        {
            string name = SceneManager.pending;
            if (name == null)
            {
                return;
            }
            SceneManager.pending = null;
            foreach (Transform root in roots.ToArray())
            {
                if (!root.gameObject.keptOnLoad)
                {
                    roots.Remove(root);
                    var removed = new List<GameObject>();
                    Walk(root, removed);
                    removed.ForEach(go => go.destroyed = true);
                }
            }
            // A scene name that was never registered throws KeyNotFoundException here, unlike
            // Unity, which logs an error that the scene cannot be loaded.
            SceneManager.builders[name]();
        }

        /// <summary>Awake for each behaviour under the object that is now active and has not woken.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.Components)
            {
                (c as MonoBehaviour)?.CallAwake();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        /// <summary>Calls a parameterless method by name, private ones too, if the type has it.</summary>
        internal static object Call(MonoBehaviour target, string name)
        {
            var key = (target.GetType(), name);
            if (!_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _methods[key] = method;
            }
            // An exception from the called method escapes Step and ends the frame, unlike Unity,
            // which logs it and goes on with the next behaviour.
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                _coroutines.Remove(co);
                return;
            }
            co.frame = _frame;
            // Any yielded value other than WaitForSeconds, a nested IEnumerator or Coroutine
            // included, resumes the next frame, unlike Unity, which waits for a yielded coroutine
            // to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }
}
