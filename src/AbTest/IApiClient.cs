using Modules.General.Abstraction;
using System.Threading;
using System.Threading.Tasks;

namespace AbTest
{
    /// <summary>
    /// Клиент для работы с серверным АПИ.
    /// </summary>
    public interface IApiClient
    {
        /// <summary>
        /// Запросить с сервера манифест для АБ-тестов асинхронно.
        /// </summary>
        /// <param name="serviceData">Данные сервиса, с которыми необходимо производить запрос.</param>
        /// <param name="cancellationToken">Указатель отмены асинхронной задачи.</param>
        /// <returns>Асинхронная задача, в которой содержится манифест с данными для АБ-тестов.</returns>
        Task<IAbTestManifest> RequestAbTestManifestAsync(IAbTestServiceData serviceData, CancellationToken cancellationToken);

        /// <summary>
        /// Группа локального манифеста.
        /// </summary>
        string LocalManifestGroup { get; }
    }
}
