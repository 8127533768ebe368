using UnityEngine;

namespace Modules.General.HelperClasses
{
    /// <summary>
    /// A settings asset with one instance: Instance loads the asset named after T through Resources
    /// and keeps it; it is null, and is looked up again, while no such asset exists.
    /// </summary>
    public abstract class ScriptableSingleton<T> : ScriptableObject where T : ScriptableSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<T>(typeof(T).Name);
                }

                return instance;
            }
        }
    }
}
