using Newtonsoft.Json;

namespace Modules.General.Tools
{
    public static class JsonXPath
    {
        /// <summary>The text of the first node an XPath (e.g. "//name") finds in a JSON document, or null.</summary>
        public static string SelectValue(string json, string xPath) =>
            JsonConvert.DeserializeXmlNode(json, "root")?.SelectSingleNode(xPath)?.InnerText;
    }
}
