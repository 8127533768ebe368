namespace AbTest
{
    /// <summary>
    /// Статус сервиса АБ-тестов.
    /// </summary>
    public enum AbTestServiceStatus
    {
        /// <summary>
        /// Пустой статус, не описывающий текущее состояние сервиса.
        /// </summary>
        None,

        /// <summary>
        /// Сервис запускается и готовит к работе данные АБ-тестов.
        /// </summary>
        Starting,

        /// <summary>
        /// Сервис готов работать с данными АБ-тестов.
        /// </summary>
        Ready
    }
}
