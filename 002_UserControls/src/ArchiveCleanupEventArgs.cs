/*
 * Carries selected item strings to event handlers; the constructor stores the caller's list
 * itself, not a copy.
 */
using System;
using System.Collections.Generic;

namespace UserControls
{
    public class ArchiveCleanupEventArgs : EventArgs
    {
        private List<string> _selectedItems;

        public List<string> SelectedItems
        {
            get { return _selectedItems; }
        } 

        public ArchiveCleanupEventArgs(List<string> lstItems)
        {
            _selectedItems = lstItems;
        }
    }
}
