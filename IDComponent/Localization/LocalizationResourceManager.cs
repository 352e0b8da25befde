/*
 * Holds one shared string table from the library's embedded Strings resources and a fixed
 * language; ConfigureLocalizationLanguage sets the UI culture, which GetString calls with no
 * culture passed, as in ToolTips, then use.
 */
using System.Globalization;
using System.Resources;
using System.Threading;

namespace IDComponent.Localization
{
    /// <summary>
    /// The string table of the language the user chose (English, en-US).
    /// </summary>
    public class LocalizationResourceManager
    {
        public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

        public ResourceManager resourceManager = new ResourceManager("IDComponent.Localization.Strings", typeof(LocalizationResourceManager).Assembly);

        public string UserChosenLanguage { get; } = "en-US";

        public void ConfigureLocalizationLanguage()
        {
            // Only the calling thread's UI culture changes; other threads keep their own.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(UserChosenLanguage);
        }
    }
}
