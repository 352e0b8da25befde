using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A Panel painted through a double buffer, so it does not flicker.
    /// </summary>
    public class BufferedPanel : Panel
    {
        public BufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
