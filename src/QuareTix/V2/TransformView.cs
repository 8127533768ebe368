/*
 * Shows a transform as three Vector3 sub-views for position, rotation and scale, each fed by its
 * own Vector3Model from a TransformModel. Init stores each non-null sub-model, subscribes to its
 * onChange to refresh the matching sub-view's fields, and then initialises that sub-view with it.
 * The Set methods write through these stored models, and SetEditorState expands or collapses the
 * editor area.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class TransformView : WidgetView
    {
        [SerializeField] public Vector3View positionView;
        [SerializeField] public Vector3View rotationView;

        [SerializeField] public Vector3View scaleView;
        [SerializeField] private GameObject editorObject;

        [SerializeField] private float initialHeight;
        [SerializeField] private float expandedHeight;


        private Vector3Model positionModel;
        private Vector3Model rotationModel;
        private Vector3Model scaleModel;

        public override void Init(WidgetModel model)
        {
            if (model is TransformModel transformModel)
            {
                label.text = transformModel.Label;
                // A null part is skipped, which leaves its model field null and its sub-view
                // uninitialised.
                if (transformModel.position != null)
                {
                    positionModel = transformModel.position;
                    positionModel.onChange += val => positionView.SetFieldsValues(val);
                    positionView.Init(transformModel.position);
                }

                if (transformModel.rotation != null)
                {
                    rotationModel = transformModel.rotation;
                    rotationModel.onChange += val => rotationView.SetFieldsValues(val);
                    rotationView.Init(transformModel.rotation);
                }

                if (transformModel.scale != null)
                {
                    scaleModel = transformModel.scale;
                    scaleModel.onChange += val => scaleView.SetFieldsValues(val);
                    scaleView.Init(transformModel.scale);
                }
            }
            else
            {
                Debug.LogError(
                    $"[Debug]: Transform view expected {typeof(TransformModel)} model but given {model.GetType()}");
            }
        }

        public void SetEditorState(bool state)
        {
            editorObject.SetActive(state);
            // Only LayoutElements on this object are changed, not ones in children, and the height
            // switches between the two serialized values.
            foreach (var layoutElement in GetComponents<LayoutElement>())
            {
                layoutElement.preferredHeight = state ? expandedHeight : initialHeight;
            }
        }


        /// <summary>
        /// Needs an earlier Init with a non-null position, because positionModel is only assigned
        /// there.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            positionModel.SetValue(position);
        }

        public void SetRotation(Vector3 rotation)
        {
            rotationModel.SetValue(rotation);
        }

        public void SetScale(Vector3 scale)
        {
            scaleModel.SetValue(scale);
        }
    }
}
