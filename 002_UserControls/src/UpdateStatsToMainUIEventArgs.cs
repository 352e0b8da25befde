/*
 * Event data that fetches its own statistics: the constructor asks EnumerationStatistics.Instance
 * for one user and backup set, and that call also fills IsEnumCompleted by reference.
 */
using System;
using System.Collections.Generic;
using IDComponent.MFTEnumeration;

namespace UserControls
{
    public class UpdateStatsToMainUIEventArgs : EventArgs
    {
        public List<Statistics> stats;
        private bool isEnumCompleted;

        public bool IsEnumCompleted
        {
            get { return isEnumCompleted; }
        }
	

        public UpdateStatsToMainUIEventArgs(string username, string backupSetName)
        {
            stats = EnumerationStatistics.Instance.GetStatistics(username, backupSetName,ref isEnumCompleted);
        }
    }

}
