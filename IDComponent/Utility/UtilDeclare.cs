using System.Linq;
using System.Windows.Forms;

namespace IDComponent.Utility
{
    /// <summary>
    /// The Windows calls the controls make, done in managed code (no user32/kernel32 under Mono).
    /// </summary>
    public static partial class UtilDeclare
    {
        /// <summary>
        /// The handle of an open window of this program titled windowName (className is not compared), or 0.
        /// </summary>
        public static int FindWindow(string className, string windowName)
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == windowName);
            return form == null ? 0 : form.Handle.ToInt32();
        }
    }
}
