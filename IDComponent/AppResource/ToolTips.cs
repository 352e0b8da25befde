using IDComponent.Localization;

namespace IDComponent.AppResource
{
    /// <summary>
    /// Tooltip texts, looked up in the localized string table.
    /// </summary>
    public static class ToolTips
    {
        public static string GetLocalizationString(string key)
        {
            return LocalizationResourceManager.Instance.resourceManager.GetString(key.ToUpper()) ?? string.Empty;
        }
    }
}
