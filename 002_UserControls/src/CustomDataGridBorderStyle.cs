/*
 * Holds the settings for a grid border; it starts with zero thickness on every side, a transparent
 * brush and ShowBorder false until these are set.
 */
using System.Drawing;

namespace UserControls
{
    public class CustomDataGridBorderStyle
    {
        public CustomDataGridBorderStyle()
        {
            this.BorderThickness = new System.Windows.Forms.Padding();
            this.BorderBrush = Color.Transparent;
        }

        public bool ShowBorder { get; set; }

        public System.Windows.Forms.Padding BorderThickness { get; set; }

        public Color BorderBrush { get; set; }
    }
}
