/*
 * Checks the rules individual V2 widgets follow: how rows added through the V1Bridge API land in
 * DevContent, switch wrap-around, rejecting bad number text, vector field editing and dragging,
 * and repeat buttons. xUnit builds a new class instance per test, so the constructor gives every
 * test its own DevContent before any row is added.
 */
using System.Collections.Generic;
using QuareTix.V2;
using Tests.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.DevMenuV2
{
    public class WidgetRulesTests : SceneTest
    {
        private readonly DevContent content;

        public WidgetRulesTests() => content = Object.Instantiate(Resources.Load<DevContent>("DevContent"));

        /// <summary>
        /// Build uses the older Add* calls. Their rows are expected in tab 0 of the DevContent made
        /// in the constructor, with each callback logging into Log.
        /// </summary>
        private class Bridge : V1Bridge
        {
            public readonly List<string> Log = new List<string>();

            public void Build()
            {
                AddButtonWidget("Button", "Go", () => Log.Add("button"));
                AddColorWidget("Color", Color.red, c => Log.Add("color " + c.g));
                // Starting index 5 with only two options; the test expects the view to show 1, the
                // last option.
                AddRadiobuttonsWidget("Radio", new[] { "x", "y" }, i => Log.Add("radio " + i), 5);
                AddInputIntWidget("Int", i => Log.Add("int " + i));
                // The cast to UnityAction<string> makes this switch report the option text, b,
                // instead of an index.
                AddSwitchWidget("Switch", new[] { "a", "b" }, 0, (UnityAction<string>)(s => Log.Add("switch " + s)));
                AddTumblerWidget("Tumbler", true, b => Log.Add("tumbler " + b));
                AddSeparator("Separator");
                AddSlider("Slider", 1f, 0f, 5f, v => Log.Add("slider " + v));
            }
        }

        [Fact]
        public void V1BridgeWidgetsAppearInDevContentAndCallBack()
        {
            var bridge = new Bridge();
            bridge.Build();
            var views = content.tabs.Widgets[0].Container.GetComponentsInChildren<WidgetView>();

            Assert.Equal(new[] { "Button", "Color", "Radio", "Int", "Switch", "Tumbler", "Separator", "Slider" },
                System.Array.ConvertAll(views, v => v.label.text));
            // A bridged button press is not passed on at once: the log stays empty until the next
            // Engine.Frame, and a further frame must not repeat it.
            Pointer.Click(((ButtonView)views[0]).button.gameObject);
            Assert.Empty(bridge.Log);
            Engine.Frame();
            ((ColorView)views[1]).colorPicker.DischargeValues(Color.green);
            ((ColorView)views[1]).alphaSlider.value = 0.5f;
            Assert.Equal(1, ((DropdownView)views[2]).dropdown.value);
            ((DropdownView)views[2]).dropdown.value = 0;
            ((InputView)views[3]).inputField.text = "12";
            ((DropdownView)views[4]).dropdown.value = 1;
            // The tumbler starts on, so one click reports False; view 6, the separator, takes no
            // input.
            Pointer.Click(views[5].transform.Find("button").gameObject);
            ((SliderView)views[7]).slider.value = 3f;

            Assert.Equal(new[] { "button", "color 1", "radio 0", "int 12", "switch b", "tumbler False", "slider 3" }, bridge.Log);
            Engine.Frame();
            Assert.Single(bridge.Log, "button");
        }

        [Fact]
        public void SwitchWrapsAroundBothEnds()
        {
            var calls = new List<string>();
            // onChange gets the index and the text of the new option.
            var model = content.AddWidget(new SwitchModel { Label = "S", Options = new[] { "a", "b", "c" }, onChange = (i, s) => calls.Add(i + s) });
            var view = (SwitchView)model.widgetInstance;

            // From index 0 a left click wraps to 2 (c); two right clicks then wrap to 0 (a) and
            // step to 1 (b).
            Pointer.Click(view.transform.Find("leftButton").gameObject);
            Assert.Equal("c", view.value.text);
            Pointer.Click(view.transform.Find("rightButton").gameObject);
            Pointer.Click(view.transform.Find("rightButton").gameObject);

            Assert.Equal(new[] { "2c", "0a", "1b" }, calls);
            Assert.Equal(1, model.Value);
        }

        [Theory]
        [InlineData("7", "7")]
        [InlineData("abc", "3")]
        [InlineData("", "3")]
        public void NumberInputsIgnoreTextThatDoesNotParse(string text, string expected)
        {
            // Both inputs start at 3. Text that fails to parse, including an empty string, leaves
            // the value at 3, while 7 is taken.
            var ints = content.AddWidget(new IntInputModel("I", null) { Value = 3 });
            var floats = content.AddWidget(new FloatInputModel("F", null) { Value = 3f });

            ((InputView)ints.widgetInstance).inputField.text = text;
            ((InputView)floats.widgetInstance).inputField.text = text;

            Assert.Equal(expected, ints.Value.ToString());
            Assert.Equal(expected, floats.Value.ToString());
        }

        [Fact]
        public void VectorFieldsGoBackToTheValueOnBadInputAndToTheDefaultOnRequest()
        {
            var model = content.AddWidget(new Vector2Model { DefaultValue = new Vector2(1f, 2f) });
            var view = (Vector2View)model.widgetInstance;
            Assert.Equal("1", view.xInputField.text);

            view.xInputField.text = "5";
            view.xInputField.onEndEdit.Invoke("5");
            view.yInputField.text = "oops";
            // Unparsable text is refused and the field shows the current value again, so y stays 2
            // while x takes 5.
            view.yInputField.onEndEdit.Invoke("oops");

            Assert.Equal(new Vector2(5f, 2f), model.Value);
            Assert.Equal(new[] { "5", "2" }, new[] { view.xInputField.text, view.yInputField.text });
            // DropToDefault puts the fields back to DefaultValue, (1, 2).
            view.DropToDefault();
            Assert.Equal("1", view.xInputField.text);
        }

        [Fact]
        public void DraggingAVectorFieldMovesItByEachDeltaAndShowsTheValue()
        {
            PointerEventData Drag(float x) => new PointerEventData(EventSystem.current) { delta = new Vector2(x, 0f) };
            var flat = content.AddWidget(new Vector2Model());
            var flatView = (Vector2View)flat.widgetInstance;
            flatView.dragStep = 0.5f;
            flatView.dragMultiplier = 2f;
            var deep = content.AddWidget(new Vector3Model());
            var deepView = (Vector3View)deep.widgetInstance;
            deepView.dragStep = 1f;
            deepView.dragMultiplier = 1f;

            // The expected values fit a change of delta × dragStep × dragMultiplier per event,
            // summed over events. For x, 3 × 0.5 × 2 = 3, twice gives 6; for y, −2 × 0.5 × 2 = −2;
            // for z, 4 × 1 × 1 = 4, twice gives 8.
            flatView.OnXDrag(Drag(3f));
            flatView.OnXDrag(Drag(3f));
            flatView.OnYDrag(Drag(-2f));
            deepView.OnZDrag(Drag(4f));
            deepView.OnZDrag(Drag(4f));
            Assert.Equal(new Vector2(6f, -2f), flat.Value);
            Assert.Equal(new Vector3(0f, 0f, 8f), deep.Value);
            Assert.Equal("8", deepView.zInputField.text);

            flatView.yInputField.text = "1";
            flatView.yInputField.onEndEdit.Invoke("1");
            Assert.Equal(new Vector2(6f, 1f), flat.Value);
        }

        [Fact]
        public void RepeatButtonTicksOncePerFrameWhileHeld()
        {
            int ticks = 0;
            var model = content.AddWidget(new ButtonModel(() => ticks++, "R", "Hold") { ClickMode = ClickMode.Repeat });
            var root = model.widgetInstance.gameObject;

            // Each press is held for three frames and then released for one frame. Two presses
            // expecting 6 ticks means one tick per held frame and none after release.
            for (int press = 0; press < 2; press++)
            {
                Pointer.Press(root);
                Engine.Frame();
                Engine.Frame();
                Engine.Frame();
                Pointer.Release(root);
                Engine.Frame();
            }

            Assert.Equal(6, ticks);
        }
    }
}
