using System;

namespace DevMenu
{
    /// <summary>
    /// Raised when a name is looked up in a collection that holds nothing by that name.
    /// </summary>
    public class NotFoundException : Exception
    {
        public NotFoundException(string name, string collectionName)
            : base($"'{name}' was not found among the {collectionName}")
        {
        }
    }
}
