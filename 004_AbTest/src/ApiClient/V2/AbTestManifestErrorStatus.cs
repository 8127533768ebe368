namespace AbTest.ApiClient.V2
{
    /// <summary>
    /// Статус ошибки манифеста АБ-теста.
    /// </summary>
    public enum AbTestManifestErrorStatus
	{
        /// <summary>
        /// Отсутствует.
        /// </summary>
        None,

        /// <summary>
        /// Нет подключения к интернету.
        /// </summary>
        NoInternet,

        /// <summary>
        /// Время ожидания истекло.
        /// </summary>
        TimedOut,

        /// <summary>
        /// Повреждён.
        /// </summary>
        Corrupted,
    }
}
