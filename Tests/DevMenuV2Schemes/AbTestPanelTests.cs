/*
 * Tests the A/B test panel against a service set in Game.Ab. OpenPanel installs the service before
 * the menu exists and runs one Engine.Frame after adding the panel, before the tests read its
 * controls. Changes ask through the popup notice first, and the tests answer it by invoking button
 * onClick handlers directly rather than through pointer events.
 */
using System.Collections.Generic;
using AbTest;
using Modules.General.Abstraction;
using QuareTix;
using QuareTix.V2;
using Tests.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DevMenuV2Schemes
{
    public class AbTestPanelTests : SceneTest
    {
        private DevContent content;

        private WidgetView OpenPanel(IAbTestService service)
        {
            Game.Ab = service;
            content = UnityEngine.Object.Instantiate(Resources.Load<DevContent>("DevContent"));
            var view = content.AddWidget(new AbTestModel()).widgetInstance;
            Engine.Frame();
            return view;
        }

        private void Click(Component root, string path) => root.transform.Find(path).GetComponent<Button>().onClick.Invoke();

        private string Notice => content.popup.transform.Find("text").GetComponent<Text>().text;

        [Fact]
        public void TestUrlToggleAndResetGoThroughTheNoticeToTheService()
        {
            var view = OpenPanel(new AbTestService());

            Click(view, "testUrlTumbler/button");
            Assert.Contains("restart the app to use test url", Notice);
            Click(content.popup, "firstButton");
            Assert.True(Game.Ab.ShouldUseTestUrl);
            // A new AbTestService also reports the test url, so the confirmed choice outlives the
            // instance it was set on.
            Assert.True(new AbTestService().ShouldUseTestUrl);

            Click(view, "resetButton/button");
            Assert.Contains("clear saved A/B test data", Notice);
            Click(content.popup, "firstButton");
            // Confirming the reset notice closes the popup.
            Assert.False(content.popup.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(false, "group 2")]
        [InlineData(true, "group 2,group 0")]
        [InlineData(null, "group 2,group 0")]
        public void ChosenGroupIsAppliedAfterTheNotice(bool? dontShowAgain, string applied)
        {
            var service = new GroupsService();
            var view = OpenPanel(service);
            var groups = view.transform.Find("groupsDropdown/dropdown").GetComponent<Dropdown>();
            // Options combine each group's alias and tg number. The initial selection, 1, is the
            // group whose alias matches CurrentGroupName B.
            Assert.Equal("Group A (0)|Group B (1)|Group C (2)", string.Join("|", groups.options.ConvertAll(o => o.text)));
            Assert.Equal(1, groups.value);

            groups.value = 2;
            if (dontShowAgain == true) Click(content.popup, "dontShowTumbler/button");
            // null stands for answering with secondButton. Group 2 is applied in every case, but
            // the later switch to 0 is applied only after secondButton or after ticking don't show
            // again and confirming.
            Click(content.popup, dontShowAgain == null ? "secondButton" : "firstButton");
            Engine.Frame();
            Assert.Equal(2, groups.value);
            groups.value = 0;
            Assert.Equal(applied, string.Join(",", service.Applied));
        }

        private class GroupsService : IAbTestService
        {
            public readonly List<string> Applied = new List<string>();
            public bool IsReady => true;
            public string CurrentGroupName => "B";
            public bool ShouldUseTestUrl { get; set; }
            public T GetTestData<T>() where T : IAbTestData => default;
            public void ResetAbTestData() { }
            public void SetTestGroup(int index) => Applied.Add("group " + index);

            /// <summary>
            /// Three groups, with tg values 0 to 2 matching their dropdown indices.
            /// </summary>
            public AbTestContext GetContext() => new AbTestContext
            {
                manifestETag = "1",
                testGroups = new List<AbTestGroupInfo> { new AbTestGroupInfo { tg = 0, alias = "A" }, new AbTestGroupInfo { tg = 1, alias = "B" }, new AbTestGroupInfo { tg = 2, alias = "C" } }
            };
        }
    }
}
