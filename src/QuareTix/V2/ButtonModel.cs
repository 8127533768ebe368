using System;
using Newtonsoft.Json;

namespace QuareTix.V2;

/// <summary>
/// A button with an optional label beside it; clicks run onClick.
/// </summary>
public class ButtonModel : WidgetModel
{
    /// <summary>
    /// Fires when clicked
    /// </summary>
    [JsonIgnore] public Action onClick;

    /// <summary>
    /// Text to display to the left of the button
    /// </summary>
    private string label;

    /// <summary>
    /// Button label
    /// </summary>
    private string button;

    /// <summary>
    /// Can button be pressed
    /// </summary>
    private bool interactable = true;

    /// <summary>
    /// Settable so callers decide whether this widget's label, text and state are saved.
    /// </summary>
    public override bool ShouldBeSerialized { get; set; }

    /// <summary>
    /// When true, a click first asks for confirmation and onClick runs only on OK
    /// </summary>
    public bool ConfirmationCondition { get; set; }

    /// <summary>
    /// Repeat makes the button run onClick on every update tick while it is held
    /// </summary>
    [JsonIgnore] public ClickMode ClickMode { get; set; }

    public ButtonModel()
    {
    }

    public ButtonModel(Action onClick, string label, string text)
    {
        this.onClick = onClick;
        this.label = label;
        button = text;
    }

    public string Label
    {
        get => label;
        set => label = value;
    }

    public string Button
    {
        get => button;
        set => button = value;
    }

    public bool Interactable
    {
        // Defaults to true, so new buttons are pressable.
        get => interactable;
        set => interactable = value;
    }
}
