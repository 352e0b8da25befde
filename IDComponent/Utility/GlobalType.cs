/*
 * Holds Scheduledval, a record whose every field is a string, so a caller must parse any number,
 * date or flag it holds.
 */
namespace IDComponent.Utility
{
    /// <summary>
    /// Types the product's parts share.
    /// </summary>
    public class GlobalType
    {
        /// <summary>
        /// One schedule record of the schedule file (one &lt;item .../&gt; line).
        /// </summary>
        public struct Scheduledval
        {
            /// <summary>
            /// A Scheduledval is a struct, so it is copied on assignment and when passed by value,
            /// and changing the copy leaves the original record unchanged.
            /// </summary>
            public string recordno;
            public string BackupsetName;
            public string Nexttransfer;
            public string Actualtransfer;
            public string destination;
            public string EncOption;
            public string Mirroring;
            public string mailnoti;
            public string Mailto;
            public string username;
            public string ScheduledForDay;
            public string CuttOffTime;
            public string ProfileUser;
            public string Drive;
            public string Attachlog;
            public string Ccto;
            public string Datesort;
            public string Frequency;
            public string Type;
            public string deletefile;
            public string hostname;
        }
    }
}
