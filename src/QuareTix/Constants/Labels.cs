/*
 * Russian-language UI captions held as compile-time constants, so code in other assemblies embeds
 * the text itself and must be rebuilt to pick up a changed caption.
 */
namespace QuareTix.Constants
{
    public static class Labels
    {
        public const string Color = "Цвет";

        public const string Preset = "Пресет";

        public const string Target = "Целевой объект";

        public const string Parameter = "Параметр";

        public const string ColorScheme = "Цветовая схема";

        public const string LocalPosition = "Локальная позиция";

        public const string LocalRotation = "Локальный поворот";

        public const string LocalScale = "Локальный масштаб";
        
        /// <summary>
        /// The text tells the user to restart the application for the changes to take effect.
        /// </summary>
        public const string ReloadMessage = "Перезапустите приложение, чтобы изменения вступили в силу";
        
        /// <summary>
        /// Caption for resetting the AB test binding, separate from the plain Reset caption below.
        /// </summary>
        public const string ResetAbTest = "Сбросить привязку";

        public const string Reset = "Сбросить";

        public const string AbTestGroup = "Группа AB тестов";

        public const string UseTestUrl = "Использовать тестовый URL";
        
        public const string TransparencySlider = "Прозрачность меню";
        
        public const string DataControl = "Управление данными";
        
        public const string SaveButton = "Сохранить";
        
        public const string LoadButton = "Загрузить";
    }
}
