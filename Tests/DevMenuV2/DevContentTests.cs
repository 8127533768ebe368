/*
 * Exercises the second dev menu, DevContent, created fresh from its Resources prefab in each test.
 * Rows are added as models through AddWidget, which returns the model with its created view in
 * widgetInstance. The tests then change the views and check callbacks, tabs, saved values and
 * generated ids. Saving writes ua_data.json under DataPath, the per-test folder that SceneTest set
 * as the persistent data path.
 */
using System.Collections.Generic;
using System.IO;
using QuareTix.V2;
using QuareTix.V2.Tabs;
using Tests.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.DevMenuV2
{
    public class DevContentTests : SceneTest
    {
        /// <summary>
        /// Each call instantiates a new copy of the prefab, so tests do not share a menu.
        /// </summary>
        private static DevContent Open() => Object.Instantiate(Resources.Load<DevContent>("DevContent"));

        /// <summary>
        /// The cast throws InvalidCastException if the model built a different view type.
        /// </summary>
        private static T View<T>(WidgetModel model) where T : WidgetView => (T)model.widgetInstance;

        [Fact]
        public void WidgetsGoToTabsAndThePresetsWork()
        {
            var content = Open();
            content.AddTransparencySlider();
            content.AddBuildInfoWidget();
            content.AddSaveLoadButtons();
            // nameof passes the icon as the string Gear. AddTab returns the new tab's index, which
            // is 1 here because tab 0 already holds the rows added above without a tab.
            int tab = content.tabs.AddTab(nameof(TabIcon.Gear));
            var slider = content.AddWidget(new SliderModel("Speed", 1f, 0f, 2f, null), tab);

            Assert.Equal(1, tab);
            Assert.Same(content.tabs.Widgets[tab].Container, slider.widgetInstance.transform.parent);
            Assert.False(slider.widgetInstance.gameObject.activeInHierarchy);
            var panel = content.tabs.Widgets[0].Container;
            Assert.Equal(Application.version, panel.GetComponentInChildren<BuildInfoView>(true).versionText.text);
            // The transparency slider sets the alpha of both the menu and the tab background; 0.5
            // in gives 0.5 on each.
            panel.GetComponentInChildren<SliderView>(true).slider.value = 0.5f;
            Assert.Equal(0.5f, content.menuObject.color.a);
            Assert.Equal(0.5f, content.tabsBackground.color.a);

            var buttons = panel.GetComponentsInChildren<ButtonView>(true);
            // The save and load row lists Load before Save among the ButtonViews in tab 0.
            Assert.Equal(new[] { "Load", "Save" }, new[] { buttons[0].buttonText.text, buttons[1].buttonText.text });
            Pointer.Click(buttons[1].button.gameObject);
            Assert.True(File.Exists(Path.Combine(DataPath, "ua_data.json")));

            // Selecting tab 1 shows its rows and hides tab 0's widget container.
            Pointer.Click(content.tabs.GetComponentsInChildren<Tab>()[tab].gameObject);
            Assert.True(slider.widgetInstance.gameObject.activeInHierarchy);
            Assert.False(content.tabs.Widgets[0].gameObject.activeSelf);
        }

        [Fact]
        public void EachWidgetReachesItsCallback()
        {
            var content = Open();
            var log = new List<string>();
            var button = content.AddWidget(new ButtonModel(() => log.Add("click"), "B", "Go"));
            // ConfirmationCondition makes a press open the popup instead of calling straight away.
            // The test answers once with each popup button, and the log expects a single
            // confirmed.
            var confirm = content.AddWidget(new ButtonModel(() => log.Add("confirmed"), "C", "Do") { ConfirmationCondition = true });
            var twin = content.AddWidget(new DoubleButtonModel { MainButton = "L", SecondaryButton = "R", onSecondaryButtonClick = () => log.Add("second") });
            var dropdown = content.AddWidget(new DropdownModel("D", new[] { "a", "b" }, i => log.Add("dropdown " + i)));
            var input = content.AddWidget(new InputModel("I", s => log.Add("input " + s)));
            // With WholeNumbers, 6.6 on the slider is rounded to 7, both in the callback and in
            // the value label.
            var slider = content.AddWidget(new SliderModel("S", 0f, 0f, 10f, v => log.Add("slider " + v)) { WholeNumbers = true });
            var tumbler = content.AddWidget(new TumblerModel("T", false, b => log.Add("tumbler " + b)));
            var color = content.AddWidget(new ColorModel("Col", Color.red, c => log.Add("alpha " + c.a)));
            var vector = content.AddWidget(new Vector3Model { onChange = v => log.Add("vector " + v.y) });
            var target = new GameObject("target").transform;
            var transform = content.AddWidget(new TransformModel { Transform = target });
            var separator = content.AddWidget(new SeparatorModel("Sep"));
            var group = new WidgetGroupModel { Label = "G" };
            group.AddWidget(new ButtonModel(() => log.Add("grouped"), null, "In"));
            content.AddWidget(group);

            Pointer.Click(View<ButtonView>(button).button.gameObject);
            Pointer.Click(View<ButtonView>(confirm).button.gameObject);
            Assert.True(Popup.IsOpen);
            Pointer.Click(content.popup.transform.Find("firstButton").gameObject);
            Pointer.Click(View<ButtonView>(confirm).button.gameObject);
            Pointer.Click(content.popup.transform.Find("secondButton").gameObject);
            Assert.False(Popup.IsOpen);
            Pointer.Click(View<DoubleButtonView>(twin).secondaryButton.gameObject);
            View<DropdownView>(dropdown).dropdown.value = 1;
            View<InputView>(input).inputField.text = "hi";
            View<SliderView>(slider).slider.value = 6.6f;
            Pointer.Click(View<TumblerView>(tumbler).transform.Find("button").gameObject);
            View<ColorView>(color).alphaSlider.value = 0.25f;
            var yField = View<Vector3View>(vector).yInputField;
            // Setting text does not raise onEndEdit, so the test invokes it by hand; the vector
            // and transform fields are driven through that event.
            yField.text = "4";
            yField.onEndEdit.Invoke("4");
            View<TransformView>(transform).scaleView.xInputField.text = "3";
            View<TransformView>(transform).scaleView.xInputField.onEndEdit.Invoke("3");
            Pointer.Click(group.widgets[0].widgetInstance.GetComponentInChildren<Button>().gameObject);

            Assert.Equal(new[] { "click", "confirmed", "second", "dropdown 1", "input hi", "slider 7", "tumbler True",
                "alpha 0.25", "vector 4", "grouped" }, log);
            Assert.Equal("7", View<SliderView>(slider).currentValue.text);
            // Editing scale x to 3 leaves y and z at 1 on the target transform.
            Assert.Equal(new Vector3(3f, 1f, 1f), target.localScale);
            Assert.Equal("Sep", separator.widgetInstance.label.text);
        }

        [Fact]
        public void SaveThenLoadRestoresValuesAndANewMenuStartsFromThem()
        {
            var content = Open();
            var changes = new List<int>();
            // changes records every dropdown callback: 2 when set, 0 when reset and 2 again from
            // LoadData, so loading also raises callbacks.
            var dropdown = content.AddWidget(new DropdownModel("D", new[] { "a", "b", "c" }, changes.Add));
            var tumbler = content.AddWidget(new TumblerModel("T", false, null));
            var target = new GameObject("target").transform;
            var transform = content.AddWidget(new TransformModel { Transform = target });
            var colors = new List<Color>();
            var color = content.AddWidget(new ColorModel("C", Color.red, colors.Add));
            View<DropdownView>(dropdown).dropdown.value = 2;
            tumbler.Value = true;
            transform.LocalPosition = new Vector3(1f, 2f, 3f);
            View<ColorView>(color).colorPicker.Set("#00FF80");
            content.SaveData();

            View<DropdownView>(dropdown).dropdown.value = 0;
            tumbler.Value = false;
            transform.LocalPosition = Vector3.zero;
            View<ColorView>(color).colorPicker.Set("#0000FF");
            content.LoadData();

            Assert.Equal(2, View<DropdownView>(dropdown).dropdown.value);
            Assert.Equal(new[] { 2, 0, 2 }, changes);
            Assert.True(tumbler.Value);
            Assert.Equal(new Vector3(1f, 2f, 3f), target.localPosition);
            Assert.Equal("2", View<TransformView>(transform).positionView.yInputField.text);
            // #00FF80 has a blue byte of 128, hence 128/255.
            var green = new Color(0f, 1f, 128 / 255f, 1f);
            Assert.Equal(green, View<ColorView>(color).colorPicker.SpriteColorImage.color);
            // The colour log shows the same pattern: picked green, overwritten blue, then green
            // restored by LoadData.
            Assert.Equal(new[] { green, Color.blue, green }, colors);

            // After a reset, a new menu's first unnamed row gets the generated id _1 again and so
            // picks up the saved dropdown value 2 from the file still in DataPath.
            Engine.Reset();
            var again = Open().AddWidget(new DropdownModel("D", new[] { "a", "b", "c" }, null));
            Assert.Equal(2, again.Value);
        }

        [Fact]
        public void IdsAreGeneratedInOrderAndRemovedWidgetsLeaveTheMenu()
        {
            var content = Open();
            var first = content.AddWidget(new SeparatorModel("1"));
            var named = content.AddWidget(new SeparatorModel("2") { id = "mine" });
            var third = content.AddWidget(new InputModel("3", null));
            var view = third.widgetInstance;

            // Generated ids count only rows without an explicit id: the third row gets _2 because
            // mine took no number.
            Assert.Equal(new[] { "_1", "mine", "_2" }, new[] { first.id, named.id, third.id });
            // An unknown id is ignored. The removed row's view is destroyed, which Unity's
            // overloaded bool test reports as false.
            content.RemoveWidgets("_2", "unknown");
            Assert.False(view);
            // Removed rows are also left out of the saved file.
            content.SaveData();
            var saved = File.ReadAllText(Path.Combine(DataPath, "ua_data.json"));
            Assert.Contains("mine", saved);
            Assert.DoesNotContain("_2", saved);
        }
    }
}
