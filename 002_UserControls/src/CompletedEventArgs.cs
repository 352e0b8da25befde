/*
 * Read-only event data with one boolean status flag, set at construction; nothing can change it
 * afterwards.
 */
using System;

namespace UserControls
{
    public class CompletedEventArgs : EventArgs
    {
        private bool _status;
        public CompletedEventArgs(bool status)
        {
            _status = status;
        }
        public bool Status
        {
            get
            {
                return _status;
            }
        }
    }
}
