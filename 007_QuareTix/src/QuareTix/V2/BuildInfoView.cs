using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    /// <summary>
    /// The text fields are not filled here; Init only checks the model type.
    /// </summary>
    public class BuildInfoView : WidgetView
    {
        [SerializeField] public Text versionText;
        [SerializeField] public Text buildText;
        [SerializeField] public Text branchText;

        public override void Init(WidgetModel model)
        {
            base.Init(model);

            if (!(model is BuildInfoModel buildInfoModel))
            {
                UALogService.Instance.LogError(nameof(buildInfoModel));
                return;
            }
        }
    }
}
