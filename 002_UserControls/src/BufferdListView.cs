using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// The list of ListViewControl: a ListView painted through a double buffer, so it does not flicker.
    /// </summary>
    public class BufferdListView : ListView
    {
        public BufferdListView()
        {
            DoubleBuffered = true;
        }
    }
}
