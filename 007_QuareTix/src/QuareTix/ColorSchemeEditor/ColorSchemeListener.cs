using UnityEngine;

namespace QuareTix.ColorSchemeEditor;

public class ColorSchemeListener : MonoBehaviour
{
    [HideInInspector] public string colorSchemeId;
    [HideInInspector] public string schemeTargetId;

    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    private void ColorSchemeManager_OnColorChanged(ColorScheme scheme, string targetId)
    {
    }

    private void ColorSchemeManager_OnPresetChanged(ColorScheme scheme)
    {
    }

    /// <summary>
    /// A null colorScheme is the parameter's default.
    /// </summary>
    public void ApplyColorScheme(ColorScheme colorScheme = null)
    {
    }
}
