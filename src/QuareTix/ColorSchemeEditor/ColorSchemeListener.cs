/*
 * Keeps one UI Graphic or Renderer coloured from a colour scheme: it subscribes to the manager's
 * static events in Start, applies the current scheme once, and unsubscribes in OnDestroy.
 * colorSchemeId and schemeTargetId must be set before Start, because both handlers and
 * ApplyColorScheme filter on them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.ColorSchemeEditor;

public class ColorSchemeListener : MonoBehaviour
{
    [HideInInspector] public string colorSchemeId;
    [HideInInspector] public string schemeTargetId;

    private void Start()
    {
        ColorSchemeManager.OnColorChanged += ColorSchemeManager_OnColorChanged;
        ColorSchemeManager.OnPresetChanged += ColorSchemeManager_OnPresetChanged;
        ApplyColorScheme();
    }

    private void OnDestroy()
    {
        ColorSchemeManager.OnColorChanged -= ColorSchemeManager_OnColorChanged;
        ColorSchemeManager.OnPresetChanged -= ColorSchemeManager_OnPresetChanged;
    }

    private void ColorSchemeManager_OnColorChanged(ColorScheme scheme, string colorId)
    {
        // A colour id such as "button._Color" maps to target "button", so only listeners on that
        // target in the same scheme repaint.
        if (scheme.id == colorSchemeId && Target.ColorIdToTargetId(colorId) == schemeTargetId) ApplyColorScheme(scheme);
    }

    private void ColorSchemeManager_OnPresetChanged(ColorScheme scheme)
    {
        // A null preset makes every listener reload its own scheme by id.
        if (scheme == null || scheme.id == colorSchemeId) ApplyColorScheme(scheme);
    }

    /// <summary>
    /// A null colorScheme is the parameter's default.
    /// </summary>
    public void ApplyColorScheme(ColorScheme colorScheme = null)
    {
        // With no scheme passed in, the scheme is looked up through colorSchemeId.
        colorScheme ??= ColorSchemeManager.GetScheme(colorSchemeId);
        Target target = colorScheme.GetTarget(schemeTargetId);
        // A Graphic gets only the colour of the target's first shader parameter.
        if (TryGetComponent(out Graphic graphic))
        {
            graphic.color = colorScheme.GetColor(target.GetColorId(0));
            return;
        }
        // A property block sets colours on this Renderer alone without changing its shared
        // material.
        var block = new MaterialPropertyBlock();
        foreach (string param in target.ShaderParams)
        {
            block.SetColor(param, colorScheme.GetColor(target.GetColorId(param)));
        }
        GetComponent<Renderer>().SetPropertyBlock(block);
    }
}
