using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    /// <summary>
    /// The menu's look; the transparency is applied to the menu and tab backgrounds whenever it is
    /// set.
    /// </summary>
    public static class MenuViewUtils
    {
        private static float menuTransparency = 1f;

        static MenuViewUtils() => DevContent.OnMenuOpacityChanged += alpha => MenuTransparency = alpha;

        public static float MenuTransparency
        {
            get => menuTransparency;
            set
            {
                menuTransparency = value;
                if (DevContent.Instance == null)
                {
                    return;
                }

                SetAlpha(DevContent.Instance.menuObject, value);
                SetAlpha(DevContent.Instance.tabsBackground, value);
            }
        }

        private static void SetAlpha(Image image, float alpha)
        {
            var color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }
}
