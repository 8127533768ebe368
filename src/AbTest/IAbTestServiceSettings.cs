using System;
using System.Collections.Generic;
using Modules.General.Abstraction;

namespace AbTest
{
    /// <summary>
    /// Настройки для сервиса АБ-теста.
    /// </summary>
    public interface IAbTestServiceSettings
    {
        /// <summary>
        /// Таймаут ожидания при запросе манифеста в секундах.
        /// </summary>
        int ManifestRequestingTimeout { get; }

        Dictionary<Type, IAbTestData> testsData { get; }

        /// <summary>
        /// Создать клиент для работы с серверным апи.
        /// </summary>
        /// <returns>Клиент для работы с серверным апи.</returns>
        IApiClient CreateApiClient();
    }
}
