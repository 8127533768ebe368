// Stand-in for the Unity engine's runtime: the scene, the component lifecycle (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy), Instantiate, the frame loop and the main-thread
// synchronization context. The Player and the tests drive it through Frame and Reset.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly HashSet<Object> Awoken = new HashSet<Object>();
        private static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly FrameSynchronizationContext Context = new FrameSynchronizationContext();
        private static int fillDepth;

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Object> LoadedAssets = new List<Object>();

        /// <summary>Makes awaited tasks resume on the frame loop of the calling thread, as in Unity.</summary>
        public static void Install() => SynchronizationContext.SetSynchronizationContext(Context);

        /// <summary>Empties the scene and the loaded assets (a new scene, as a fresh start of the player).</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                DestroyObject(root);
            }

            Roots.Clear();
            LoadedAssets.Clear();
            Awoken.Clear();
            PendingStart.Clear();
            Context.Clear();
            Install();
        }

        /// <summary>Runs one frame: pending Starts, Update, LateUpdate, then the posted continuations.</summary>
        public static void Frame()
        {
            Install();
            foreach (MonoBehaviour behaviour in PendingStart.ToArray())
            {
                if (behaviour.isActiveAndEnabled)
                {
                    PendingStart.Remove(behaviour);
                    Call(behaviour, "Start");
                }
            }

            Broadcast("Update");
            Broadcast("LateUpdate");
            Context.Drain();
        }

        /// <summary>Runs frames until the condition holds or the frame count runs out; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 500)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Frame();
                if (!condition())
                {
                    Thread.Sleep(2);
                }
            }

            return condition();
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
            {
                Walk(root, all.Add);
            }

            return all;
        }

        public static string PathOf(GameObject go) =>
            go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        public static void Walk(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Walk(child.gameObject, action);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (Methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }

            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(InstanceMembers | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
            }

            Methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Object target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            if (m == null || m.GetParameters().Length != 0)
            {
                return;
            }

            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static bool IsAwake(Object o) => Awoken.Contains(o);

        internal static void Awake(Object o)
        {
            if (Awoken.Add(o))
            {
                Call(o, "Awake");
                if (o is MonoBehaviour mb)
                {
                    PendingStart.Add(mb);
                }
            }
        }

        internal static void Enable(Object o)
        {
            if (!(o is Behaviour b) || b.enabled)
            {
                Call(o, "OnEnable");
            }
        }

        internal static void Disable(Object o) => Call(o, "OnDisable");

        internal static void Activate(GameObject go)
        {
            if (!go.activeSelf)
            {
                return;
            }

            foreach (Component c in go.components.ToArray())
            {
                Awake(c);
                Enable(c);
            }

            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeSelf)
            {
                return;
            }

            foreach (Component c in go.components.ToArray())
            {
                if (IsAwake(c) && (!(c is Behaviour b) || b.enabled))
                {
                    Disable(c);
                }
            }

            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        /// <summary>
        /// This teardown happens at once, as with Unity's DestroyImmediate; Unity's Destroy waits
        /// until the end of the current frame before anything is removed.
        /// </summary>
        internal static void DestroyObject(Object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (obj is Component component && !(obj is Transform))
            {
                if (component.gameObject.activeInHierarchy && IsAwake(component))
                {
                    Disable(component);
                }

                if (IsAwake(component))
                {
                    Call(component, "OnDestroy");
                }

                component.gameObject.components.Remove(component);
                Forget(component);
                return;
            }

            // A Transform here takes its whole GameObject with it, whereas Unity refuses to
            // destroy a Transform and only logs an error.
            GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null)
            {
                Call(obj, "OnDestroy");
                Forget(obj);
                return;
            }

            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }

            var all = new List<GameObject>();
            Walk(go, all.Add);
            go.transform.parent?.children.Remove(go.transform);
            Roots.Remove(go);
            foreach (GameObject each in all)
            {
                foreach (Component c in each.components.ToArray())
                {
                    if (IsAwake(c))
                    {
                        Call(c, "OnDestroy");
                    }

                    Forget(c);
                }

                each.destroyed = true;
            }
        }

        private static void Forget(Object o)
        {
            o.destroyed = true;
            Awoken.Remove(o);
            if (o is MonoBehaviour mb)
            {
                PendingStart.Remove(mb);
            }
        }

        private static void Broadcast(string method)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }

                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.enabled && IsAwake(mb) && !PendingStart.Contains(mb))
                    {
                        Call(mb, method);
                    }
                }
            }
        }

        /// <summary>
        /// Stands for the prefab's wiring: each serialized field still null gets a value as Unity's
        /// deserialization leaves it. A Component or GameObject reference gets a blank child named after
        /// the field (one whose name ends in "Prefab" gets an object outside the scene); strings,
        /// lists, arrays and [Serializable] classes get empty values.
        /// </summary>
        internal static void FillSerializedFields(Object owner)
        {
            if (fillDepth > 6)
            {
                return;
            }

            fillDepth++;
            try
            {
                foreach (FieldInfo field in SerializationRules.SerializedFields(owner.GetType()))
                {
                    if (field.GetValue(owner) != null)
                    {
                        continue;
                    }

                    Type type = field.FieldType;
                    bool isReference = typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject);
                    if (isReference && owner is Component component && !type.IsAbstract)
                    {
                        // Unity leaves an unassigned object reference field null; here it gets a
                        // freshly made object, while a field of abstract type stays null.
                        field.SetValue(owner, BlankObject(component, field.Name, type));
                    }
                    else if (!typeof(Object).IsAssignableFrom(type))
                    {
                        object empty = SerializationRules.EmptyValue(type);
                        if (empty != null)
                        {
                            field.SetValue(owner, empty);
                        }
                    }
                }
            }
            finally
            {
                fillDepth--;
            }
        }

        private static object BlankObject(Component owner, string fieldName, Type type)
        {
            bool isPrefab = fieldName.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase);
            // A prefab whose components matter ships as Resources/<OwnerType>.<field>.json.
            if (isPrefab && Resources.Load(owner.GetType().FullName + "." + fieldName, type) is Object wired)
            {
                return wired;
            }

            var go = new GameObject(fieldName, !isPrefab && owner.gameObject.inScene);
            if (!isPrefab)
            {
                go.transform.SetParent(owner.transform, false);
            }

            if (type == typeof(GameObject))
            {
                return go;
            }

            return go.AddComponent(type);
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToArray())
            {
                CopyFields(pair.Key, pair.Value, map);
            }

            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            else
            {
                Walk(clone, go => go.inScene = true);
                Roots.Add(clone);
                if (clone.activeInHierarchy)
                {
                    Activate(clone);
                }
            }

            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag };
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            var t = (RectTransform)copy.transform;
            var st = (RectTransform)source.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            t.sizeDelta = st.sizeDelta;
            t.anchoredPosition = st.anchoredPosition;

            map[source.transform] = t;
            foreach (Component c in source.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                cc.name = c.name;
                copy.components.Add(cc);
                map[c] = cc;
            }

            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.parentValue = t;
                t.children.Add(childCopy);
            }

            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializationRules.SerializedFields(from.GetType()))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), map));
            }

            if (from is Behaviour fb && to is Behaviour tb)
            {
                tb.enabledValue = fb.enabled;
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < newArray.Length; i++)
                    {
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    }

                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }

                    return newList;
                default:
                    // Any other object, such as a [Serializable] class instance, is shared by the
                    // original and the clone here, while Unity's Instantiate gives the clone its
                    // own copy.
                    return value;
            }
        }

        private sealed class FrameSynchronizationContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));

            /// <summary>
            /// Runs the callback at once on whatever thread calls it; Unity's context does so only
            /// on the main thread and otherwise waits for the main thread to run it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;

            public void Drain()
            {
                int count = queue.Count;
                while (count-- > 0 && queue.TryDequeue(out (SendOrPostCallback callback, object state) item))
                {
                    try
                    {
                        item.callback(item.state);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            public void Clear()
            {
                while (queue.TryDequeue(out _))
                {
                }
            }
        }
    }
}
