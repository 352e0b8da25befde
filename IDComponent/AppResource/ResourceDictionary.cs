using System.Collections.Generic;
using System.IO;

namespace IDComponent.AppResource
{
    /// <summary>
    /// The product's settings, from the data file AppResource/Settings.txt (KEY=value lines) that is
    /// embedded in this library. An unknown key reads as an empty string.
    /// </summary>
    public class ResourceDictionary
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static ResourceDictionary Resources { get; } = new ResourceDictionary();

        private ResourceDictionary()
        {
            using (StreamReader reader = new StreamReader(typeof(ResourceDictionary).Assembly.GetManifestResourceStream("IDComponent.AppResource.Settings.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && !line.StartsWith("#"))
                        values[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
        }

        public string GetResource(string key)
        {
            return values.TryGetValue(key, out string value) ? value : string.Empty;
        }
    }
}
