/*
 * Declarations for the schedule user control: a shared font name, two callback delegate shapes,
 * and private enums for picking a time part and a clock format.
 */
using System.Windows.Forms;

namespace UserControls
{
    public partial class SchControl : UserControl
    {

        #region Variable Declarations

        /// <summary>
        /// Static, so one value is shared by all instances.
        /// </summary>
        public static string strFontName = "Arial";        

        #endregion        

        public delegate void SchDataChanged(string content, string schdata, string deleteschdata);

        public delegate void SchUpgradeAcc();

        private enum timeSelector
        {
            none = 0,
            hour = 1,
            minute = 2,
            meridien = 3,
        }

        private enum timeFormat
        {
            h12 = 0,
            h24 = 1
        }


    }
}
