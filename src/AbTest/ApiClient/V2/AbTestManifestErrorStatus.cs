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
        Success,

        /// <summary>
        /// Нет подключения к интернету.
        /// </summary>
        NoInternetError,

        /// <summary>
        /// Время ожидания истекло.
        /// </summary>
        TimedOut,

        /// <summary>
        /// Повреждён.
        /// </summary>
        ParseError,
    }
}
