namespace IDComponent.Utility
{
    public partial class Util
    {
        public static string ProductName { get; } = "BriveDor360";
    }
}
