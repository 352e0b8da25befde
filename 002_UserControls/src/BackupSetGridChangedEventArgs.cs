/*
 * Event data that pairs a list of changed item strings with a BackupSetChangeType; both properties
 * can still be set after construction.
 */
using System;
using System.Collections.Generic;
using IDComponent.MFTEnumeration;

namespace UserControls
{
    public class BackupSetGridChangedEventArgs : EventArgs
    {
        private List<string> modifiedItems;
        private BackupSetChangeType gridChangeType;

        public List<string> ModifiedItems
        {
            get { return modifiedItems; }
            set { modifiedItems = value; }
        }

        public BackupSetChangeType GridChangeType
        {
            get { return gridChangeType; }
            set { gridChangeType = value; }
        }

        public BackupSetGridChangedEventArgs(List<string> items, BackupSetChangeType changeType)
        {
            // The caller's list is stored as given, so later changes to it show through
            // ModifiedItems.
            modifiedItems = items;
            this.GridChangeType = changeType;
        }
    }
}
