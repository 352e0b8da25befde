using System.Windows.Forms;

namespace UserControls.Custom
{
    /// <summary>
    /// A Label that can take the focus, so it gets key presses (the scheduler's hour and minute fields).
    /// </summary>
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            SetStyle(ControlStyles.Selectable, true);
        }
    }
}
