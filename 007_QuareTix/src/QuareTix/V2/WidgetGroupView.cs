using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    /// <summary>
    /// View for a collapsible group, with child widgets placed under its container.
    /// </summary>
    public class WidgetGroupView : WidgetView
    {
        [SerializeField] public Transform container;
        [SerializeField] public GameObject groupObject;
        private WidgetGroupModel groupModel;

        public override void Init(WidgetModel model)
        {
            // The model is only stored here, and no children are created by this method.
            if (model is WidgetGroupModel groupModel)
            {
                this.groupModel = groupModel;
            }
            else
            {
                Debug.LogError(
                    $"[Debug]: Widget Group view expected {typeof(WidgetGroupModel)} model but given {model.GetType()}");
            }
        }

        /// <summary>
        /// Collapses or expands the group by toggling groupObject.
        /// </summary>
        public void SetActive(bool state)
        {
            groupObject.SetActive(state);
        }
    }
}
