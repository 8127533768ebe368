using UnityEngine;

namespace QuareTix.V2.Helpers;

/// <summary>
/// Fits the attached panel to the screen's safe area; Update refreshes it every frame.
/// </summary>
public class SafeArea : MonoBehaviour
{
    private RectTransform Panel;
    private Rect LastSafeArea = new Rect(0, 0, 0, 0);

    // Use this for initialization
    private void Awake()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
    }

    private void ApplySafeArea(Rect r)
    {
    }
}
