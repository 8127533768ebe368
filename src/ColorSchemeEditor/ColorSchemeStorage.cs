/*
 * ScriptableObject asset listing every ColorScheme. Instance loads it from a Resources folder
 * under the type's own name and caches it in a static field.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ColorSchemeEditor
{
    [CreateAssetMenu(order = 1, menuName = "ColorSchemeStorage")]
    public class ColorSchemeStorage : ScriptableObject
    {
        [SerializeField]
        private List<ColorScheme> schemes;

        private static ColorSchemeStorage cachedInstance;

        public List<ColorScheme> Schemes
        {
            get
            {
                return schemes;
            }
        }

        public int GetMaxSchemeId
        {
            get
            {
                // Starting at 1 gives 1 for an empty list. For ids 3, 7 and 5 the result is 7.
                int maxId = 1;
                Schemes.ForEach(delegate (ColorScheme scheme)
                {
                    if (scheme.SchemeId > maxId)
                    {
                        maxId = scheme.SchemeId;
                    }
                });
                return maxId;
            }
        }

        protected static string FileName
        {
            get
            {
                return nameof(ColorSchemeStorage);
            }
        }

        public static ColorSchemeStorage Instance
        {
            get
            {
                // Resources.Load returns null when no asset named ColorSchemeStorage sits in a
                // Resources folder. In that case every access tries the load again.
                if (cachedInstance == null)
                {
                    cachedInstance = Resources.Load<ColorSchemeStorage>(FileName);
                }
                return cachedInstance;
            }
        }

        public static bool DoesInstanceExist
        {
            get
            {
                // Reading Instance here triggers the load if it has not happened yet.
                return Instance != null;
            }
        }
    }
}
