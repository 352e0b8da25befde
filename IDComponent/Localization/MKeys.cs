namespace IDComponent.Localization
{
    /// <summary>
    /// Built-in message texts, used when the string table has no entry of the same name.
    /// </summary>
    public static class MKeys
    {
    }
}
