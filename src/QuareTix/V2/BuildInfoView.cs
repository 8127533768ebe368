/*
 * Copies the version, build and branch strings of a BuildInfoModel into three text fields. A model
 * of any other type is logged as an error and the fields keep their previous text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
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

            versionText.text = buildInfoModel.Version;
            buildText.text = buildInfoModel.Build;
            branchText.text = buildInfoModel.Branch;
        }
    }
}
