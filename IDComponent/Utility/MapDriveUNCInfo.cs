/*
 * Holds a drive letter, a UNC path and a user name and password as plain settable properties.
 */
namespace IDComponent.Utility
{
    public class MapDriveUNCInfo
    {
        public string DriveLetter { get; set; }
        public string UNCPath { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
