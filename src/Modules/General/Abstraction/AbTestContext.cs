using System.Collections.Generic;

namespace Modules.General.Abstraction
{
    /// <summary>The stored manifest's version and the groups of its test, in manifest order.</summary>
    public class AbTestContext
    {
        public string manifestETag;

        public List<AbTestGroupInfo> testGroups;
    }
}
