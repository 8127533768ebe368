namespace Modules.General.Abstraction
{
    /// <summary>A test group: its index in the manifest and its name.</summary>
    public class AbTestGroupInfo
    {
        public int tg;

        public string alias;
    }
}
