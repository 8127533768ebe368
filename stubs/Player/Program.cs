// Stand-in for the Unity player: makes a scene with a Main Camera and one GameObject per named
// MonoBehaviour, runs the lifecycle, then reads typed commands from standard input:
// frame [n], dump, click <path>, press <path> [frames], set <path> <value>, quit. A path ending in #n
// picks the n-th (from 0) of several objects that have it.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Engine.Install();
            System.Reflection.Assembly.Load("Game");
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            EventSystem.current = UnityEngine.Object.FindObjectOfType<EventSystem>();
            foreach (string className in args)
            {
                Type type = SerializationRules.FindType(className);
                if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
                {
                    Console.Error.WriteLine($"No MonoBehaviour named {className}");
                    return 2;
                }

                new GameObject(type.Name).AddComponent(type);
            }

            Frames(1);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }

                try
                {
                    switch (words[0])
                    {
                        case "frame":
                            Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                            break;
                        case "dump":
                            Dump();
                            break;
                        case "click":
                            Pointer.Click(Find(words));
                            Frames(1);
                            break;
                        case "press":
                            GameObject pressed = Find(words);
                            Pointer.Press(pressed);
                            Frames(words.Length > 2 ? int.Parse(words[2]) : 30);
                            Pointer.Release(pressed);
                            Frames(1);
                            break;
                        case "set":
                            IPlayerControl control = Find(words).GetComponents<IPlayerControl>().FirstOrDefault()
                                ?? throw new InvalidOperationException("Nothing to set at " + words[1]);
                            control.Set(words.Length > 2 ? words[2] : string.Empty);
                            Frames(1);
                            break;
                        case "quit":
                            return 0;
                        default:
                            Console.WriteLine("Commands: frame [n], dump, click <path>, press <path> [frames], set <path> <value>, quit");
                            break;
                    }
                }
                catch (Exception e) when (!(e is OutOfMemoryException))
                {
                    Console.WriteLine("! " + e.Message);
                }
            }

            return 0;
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        private static GameObject Find(string[] words)
        {
            if (words.Length < 2)
            {
                throw new ArgumentException("A path is needed");
            }

            string path = words[1].Trim('/');
            int nth = 0, hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth))
            {
                path = path.Substring(0, hash);
            }

            GameObject[] active = Engine.SceneObjects().Where(go => go.activeInHierarchy).ToArray();
            return active.Where(go => Engine.PathOf(go) == path)
                       .Concat(active.Where(go => Engine.PathOf(go).EndsWith("/" + path, StringComparison.Ordinal)))
                       .ElementAtOrDefault(nth)
                   ?? throw new ArgumentException("No active object at " + words[1]);
        }

        private static void Dump()
        {
            foreach (GameObject go in Engine.SceneObjects().Where(go => go.activeInHierarchy))
            {
                string path = Engine.PathOf(go);
                string[] states = go.GetComponents<IPlayerControl>().Select(c => c.Describe()).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                Console.WriteLine(states.Length == 0 ? path : path + "  " + string.Join("  ", states));
            }
        }
    }
}
