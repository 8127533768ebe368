// Stand-in for the Unity engine's Transform and RectTransform: the parent/child tree with plain
// position, rotation, scale and rect values (no layout is computed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentValue;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Adds only the parent's position, ignoring its rotation and scale, unlike Unity,
            // which applies both.
            get => parentValue == null ? localPosition : parentValue.position + localPosition;
            set => localPosition = parentValue == null ? value : value - parentValue.position;
        }

        /// <summary>
        /// Equals the local rotation, unlike Unity, which combines it with every parent's rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent { get => parentValue; set => SetParent(value); }

        public int GetSiblingIndex() => parentValue == null ? Engine.Roots.IndexOf(gameObject) : parentValue.children.IndexOf(this);

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position moves
        /// with the new parent, unlike Unity, which keeps it when the flag is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parentValue == newParent)
            {
                return;
            }

            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            else
            {
                Engine.Roots.Remove(gameObject);
            }

            parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                gameObject.inScene = newParent.gameObject.inScene;
            }
            else if (gameObject.inScene)
            {
                Engine.Roots.Add(gameObject);
            }

            Engine.Walk(gameObject, go => go.inScene = gameObject.inScene);
            bool isActive = gameObject.activeInHierarchy;
            if (!wasActive && isActive)
            {
                Engine.Activate(gameObject);
            }
            else if (wasActive && !isActive)
            {
                Engine.Deactivate(gameObject);
            }
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }

            return current;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
