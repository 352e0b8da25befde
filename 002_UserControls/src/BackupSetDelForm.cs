using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IDComponent.Utility;
using UserControls.Utility;

namespace UserControls
{
    /// <summary>
    /// Asks whether the listed backup-set items are to be removed; closes with Yes or No.
    /// </summary>
    public class BackupSetDelForm : RoundEdgedForm
    {
        private Label lblMessage;
        private ListBox lstItems;
        private FlowLayoutPanel pnl_Buttons;

        public BackupSetDelForm(List<FileDetails> items)
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new Size(460, 300);
            Padding = new Padding(12);
            lblMessage = new Label { Dock = DockStyle.Top, Height = 36, Text = Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_DELETEBKPSET"), "selected") };
            lstItems = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
            lstItems.Items.AddRange(items.Select(item => (object)item.Path).ToArray());
            pnl_Buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 8, 0, 0) };
            pnl_Buttons.Controls.Add(new CustomButton { Text = LocalizationUtility.GetLocalizationString("NO"), DialogResult = DialogResult.No, Width = 100, Height = 27 });
            pnl_Buttons.Controls.Add(new CustomButton { Text = LocalizationUtility.GetLocalizationString("YES"), DialogResult = DialogResult.Yes, Width = 100, Height = 27 });
            Controls.Add(lstItems);
            Controls.Add(lblMessage);
            Controls.Add(pnl_Buttons);
            CancelButton = (IButtonControl)pnl_Buttons.Controls[0];
        }
    }
}
