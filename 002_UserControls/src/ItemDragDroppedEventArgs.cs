/*
 * Event data holding one flag, IsSharedPath, which is set at construction and can still be changed
 * by handlers afterwards.
 */
using System;

namespace UserControls
{
    public class ItemDragDroppedEventArgs : EventArgs
    {
        bool isSharedPath = false;

        public ItemDragDroppedEventArgs(bool sharedPath)
        {
            isSharedPath = sharedPath;
        }

        public bool IsSharedPath
        {
            get { return isSharedPath; }
            set { isSharedPath = value; }
        }
    }
}
