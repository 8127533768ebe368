/*
 * A tab's content panel, which exposes a container transform for children and can show or hide its
 * whole object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2.Tabs
{
    public class TabPanel : MonoBehaviour
    {
        [SerializeField] private Transform container;

        public Transform Container => container;

        public void SetActive(bool state) => gameObject.SetActive(state);
    }
}
