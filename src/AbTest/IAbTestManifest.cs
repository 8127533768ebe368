using System;
using System.Collections.Generic;
using Modules.General.Abstraction;

namespace AbTest
{
    /// <summary>
    /// Манифест тестов.
    /// </summary>
    public interface IAbTestManifest
    {
        /// <summary>
        /// Заполнить тестовые данные в указанный словарь данными из манифеста.
        /// </summary>
        /// <param name="testsData">Заполняемый словарь, где ключом является тип реализации данных теста.</param>
        void PopulateTestsData(IDictionary<Type, IAbTestData> testsData);
    }
}
