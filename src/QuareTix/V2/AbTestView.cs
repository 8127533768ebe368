/*
 * Builds an A/B testing debug panel with a test-URL toggle, a test-group dropdown and a reset
 * button, all bound to the A/B service reached through Game.Ab. Init creates the three models and
 * fills the dropdown from the service context, or leaves it showing "Loading..." while the context
 * has no groups. Until the groups load, Update compares the context's manifest ETag with a cached
 * copy and rebuilds the dropdown whenever it changes. Toggle and group changes are applied only
 * after a restart notice is closed, unless "Don't show again" was chosen earlier. Callers learn of
 * group changes and resets through the AbTestModel's onGroupChanged and onReset callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using Modules.General.Abstraction;
using UnityEngine;

namespace QuareTix.V2
{
    public class AbTestView : WidgetView
    {
        [SerializeField] private TumblerView testUrlTumbler;
        [SerializeField] private DropdownView groupsDropdown;
        [SerializeField] private ButtonView resetButton;

        private TumblerModel testUrlModel;
        private DropdownModel groupsModel;
        private ButtonModel resetModel;
        /// <summary>
        /// Becomes true only once the dropdown has been built from a non-null group list. It
        /// switches Update from polling the ETag to refreshing labels, and lets a group change skip
        /// the notice.
        /// </summary>
        private bool groupsInitialized;
        /// <summary>
        /// Starts null, so the first Update rebuilds the groups whenever the context reports a
        /// non-null ETag.
        /// </summary>
        private string localManifestETag;
        private bool dontShowTestUrlNotification;
        private bool dontShowGroupNotification;
        private IAbTestService abTestInstance;

        /// <summary>
        /// Looks up Game.Ab lazily on first use and caches it.
        /// </summary>
        private IAbTestService AbTestServiceInstance
        {
            get
            {
                if (abTestInstance == null)
                {
                    abTestInstance = Game.Ab;
                }
                return abTestInstance;
            }
        }

        AbTestModel abTestModel;

        private void OnEnable()
        {
        }

        private void Update()
        {
            //Dont call InitializeGroups() in Update()
            //Instead just cache ETag, compare and initialize only when needed
            if (groupsInitialized)
            {
                // Rewrites each group's label in place, using the group's tg as the option index;
                // a group with alias "B" and tg 2 sets Options[2] to "Group B (2)".
                foreach (var group in Game.Ab.GetContext().testGroups)
                {
                    groupsModel.Options[group.tg] = $"Group {group.alias} ({group.tg})";
                }

                groupsModel.Update();
                return;
            }

            if (localManifestETag != AbTestServiceInstance.GetContext().manifestETag)
            {
                localManifestETag = AbTestServiceInstance.GetContext().manifestETag;
                InitializeGroups();
            }
        }

        public override void Init(WidgetModel model)
        {
            base.Init(model);

            // A model of any other type only logs a warning, and the view stays uninitialized.
            if (!(model is AbTestModel m))
            {
                UALogService.Instance.LogWarning(this, nameof(m), this);
                return;
            }

            groupsInitialized = false;

            abTestModel = m;

            testUrlModel = new TumblerModel("Use test url",
                AbTestServiceInstance.ShouldUseTestUrl,
                OnTestUrlToggleChanged);
            testUrlTumbler.Init(testUrlModel);

            resetModel = new ButtonModel(ResetAbTestData, "Reset A/B data", "Reset");
            resetButton.Init(resetModel);

            InitializeGroups();
        }

        private void InitializeGroups()
        {
            // A fresh model with one placeholder option replaces any earlier one, so a rebuild
            // drops the previous options.
            groupsModel = new DropdownModel("Groups/Test Groups", new string[] {"Loading..."},
                OnTestGroupChanged);

            groupsDropdown.Init(groupsModel);

            UALogService.Instance.Log(nameof(InitializeGroups));

            if (AbTestServiceInstance.GetContext().testGroups != null)
            {

                var testGroups = Game.Ab.GetContext().testGroups;
                var options = new List<string>();

                foreach (var group in testGroups)
                {
                    UALogService.Instance.Log($"{group.tg}");
                    options.Add($"Group {group.alias} ({group.tg})");
                }

                groupsModel.Options = options.ToArray();
                // Selects the tg of the group whose alias matches the current group name, or 0
                // when none matches.
                groupsModel.Value = testGroups.Find(group => group.alias == Game.Ab.CurrentGroupName)?.tg ?? 0;
                groupsModel.Update();
                groupsInitialized = true;
            }

        }

        private void OnTestUrlToggleChanged(bool state)
        {
            // Only switching on can skip the notice, and only while the flag is set; switching off
            // always shows it.
            if (state)
            {
                if (dontShowTestUrlNotification)
                {
                    Game.Ab.ShouldUseTestUrl = state;
                    return;
                }
            }

            // OK reads the DontShowAgain flag from the modal; both buttons then apply the toggle's
            // current state.
            UACommonModalManager.ShowLeftModal("AB Test",
                $"Please quit and restart the app to {(state ? "use test" : "stop using test")} url.\n\n" +
                "Do not use Test url when publishing to production!",
                "OK", () =>  OnTestUrlNotificationClosed(Game.UI.GetModalWindow().DontShowAgain), "Don't show again", () =>  OnTestUrlNotificationClosed(true));
        }

        private void OnTestUrlNotificationClosed(bool dontShowAgain)
        {
            dontShowTestUrlNotification = dontShowAgain;
            // Applies the toggle model's value at close time, not the state captured when the
            // modal opened.
            Game.Ab.ShouldUseTestUrl = testUrlModel.Value;
        }

        private void OnTestGroupChanged(int index)
        {
            // A change made before the groups are initialized always shows the notice, whatever
            // the flag says.
            if (groupsInitialized)
            {
                if (dontShowGroupNotification)
                {
                    Game.Ab.SetTestGroup(index);
                    abTestModel.onGroupChanged?.Invoke();
                    return;
                }
            }

            UACommonModalManager.ShowLeftModal("AB Test",
                $"Please quit and restart the app to apply test group change.\n\n" +
                "Do not use Test url when publishing to production!",
                "OK", () => OnGroupNotificationClosed(Game.UI.GetModalWindow().DontShowAgain), "Don't show again", () => OnGroupNotificationClosed(true));
        }

        private void OnGroupNotificationClosed(bool dontShowAgain)
        {
            dontShowGroupNotification = dontShowAgain;
            // Uses the dropdown model's current value instead of the index passed to
            // OnTestGroupChanged.
            Game.Ab.SetTestGroup(groupsModel.Value);
            abTestModel.onGroupChanged?.Invoke();
        }

        private void ResetAbTestData()
        {
            // The saved data is cleared and onReset runs only when OK is pressed.
            UACommonModalManager.ShowLeftModal("AB Test",
                "Please quit and restart the app to clear saved A/B test data.\n\n",
                "OK", () =>
                {
                    Game.Ab.ResetAbTestData();
                    abTestModel.onReset?.Invoke();
                });
        }

    }
}
