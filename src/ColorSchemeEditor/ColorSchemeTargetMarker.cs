/*
 * Scene component that pairs an integer Id with a Component. A ColorScheme whose stored target is
 * null finds its target by matching targetId against these markers.
 */
using UnityEngine;

namespace ColorSchemeEditor
{
    public class ColorSchemeTargetMarker : MonoBehaviour
    {
        [SerializeField]
        private Component target;

        [SerializeField]
        private int id;

        public Component Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
    }
}
