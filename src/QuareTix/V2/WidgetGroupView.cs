/*
 * Shows a WidgetGroupModel as a labelled group. Init builds one view per child model through
 * WidgetView.Generic, and it shows or hides the group body by the model's collapsed flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class WidgetGroupView : WidgetView
    {
        [SerializeField] public Transform container;
        [SerializeField] public GameObject groupObject;
        private WidgetGroupModel groupModel;

        public override void Init(WidgetModel model)
        {
            // Each child widget gets its view under the container.
            if (model is WidgetGroupModel groupModel)
            {
                this.groupModel = groupModel;
                label.text = groupModel.Label;
                for (int i = 0; i < groupModel.widgets.Count; i++)
                {
                    var view = Generic(groupModel.widgets[i]);
                    // Passing false keeps the prefab's local layout values rather than its world
                    // position.
                    view.transform.SetParent(container, false);
                    // Names come from the runtime view type and the list position, so a third
                    // child shown by a TumblerView becomes TumblerView_2.
                    view.gameObject.name = view.GetType().Name + "_" + i;
                }

                SetActive(!groupModel.IsCollapsed);
            }
            else
            {
                Debug.LogError(
                    $"[Debug]: Widget Group view expected {typeof(WidgetGroupModel)} model but given {model.GetType()}");
            }
        }

        public void SetActive(bool state)
        {
            groupObject.SetActive(state);
        }
    }
}
