namespace DevMenu
{
    public static class DevMenuManager
    {
        public static void Initialize(BaseDevContent baseDevContent)
        {
        }

        public static void HideDevMenu()
        {
        }
    }
}
