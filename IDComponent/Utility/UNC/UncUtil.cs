using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using IDComponent.AppResource;

namespace IDComponent.Utility.UNC
{
    /// <summary>
    /// Finds the share a drive letter is mapped to, in the product's mapping file MapIMDet.txt
    /// (one &lt;item drive=".." unc=".." .../&gt; line a mapping).
    /// </summary>
    public class UncUtil
    {
        private readonly string mapFile;

        public UncUtil(string appDataPath, string exePath)
        {
            mapFile = appDataPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\MapIMDet.txt";
        }

        public string GetUNCPath(string driveLetter)
        {
            if (!File.Exists(mapFile))
                return string.Empty;
            foreach (string line in File.ReadAllLines(mapFile))
            {
                try
                {
                    XElement item = XElement.Parse(line);
                    if (string.Equals((string)item.Attribute("drive"), driveLetter, StringComparison.OrdinalIgnoreCase))
                        return (string)item.Attribute("unc") ?? string.Empty;
                }
                catch (XmlException)
                {
                }
            }
            return string.Empty;
        }
    }
}
