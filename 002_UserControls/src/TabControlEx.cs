using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// The product's tab control, localized by LocalizationUtility like its other controls.
    /// </summary>
    public class TabControlEx : TabControl
    {
    }
}
