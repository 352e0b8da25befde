using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// The button sets that MessageBoxForm.Show offers.
    /// </summary>
    public enum MessageBoxFormButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        RetryCancel,
        RunStopExitCancel,
        ContinueCancel,
        LocateClose,
        LocateLogOpenClose,
        LogOpenClose,
        LogOpenCloseRTO,
        RebootShutdown,
        UpgradeClose,
        UpgradeContinue
    }

    public delegate void MessageBoxLinkClickedHandler(LinkLabelLinkClickedEventArgs e);
}
