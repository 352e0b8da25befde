using System;

namespace UserControls
{
    /// <summary>
    /// Tells a host whether a panel wants to be shown (true) or hidden (false).
    /// </summary>
    public class VisibleInfoArgs : EventArgs
    {
        public VisibleInfoArgs(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; }
    }
}
