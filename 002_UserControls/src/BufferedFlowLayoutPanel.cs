using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A FlowLayoutPanel painted through a double buffer, so it does not flicker.
    /// </summary>
    public class BufferedFlowLayoutPanel : FlowLayoutPanel
    {
        public BufferedFlowLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }
}
