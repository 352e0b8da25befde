/*
 * Holds one file's display fields and sorts them by a chosen column. FileDetailsComparer takes a
 * column name and a SortOrder at construction and compares two FileDetails on that column: sizes
 * through Util.GetSizeinBytes, dates through Convert.ToDateTime, and anything else as paths by
 * string comparison. Empty values sort before filled ones in ascending order and after them in
 * descending order, and a null entry compares equal to anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.Utility;
using System.Collections;

namespace UserControls
{
    /// <summary>
    /// A plain data row; Size and Date stay strings here and are parsed only when a comparer sorts
    /// on them.
    /// </summary>
    public class FileDetails
    {
        public string Path { get; set; }
        public string Size { get; set; }
        public string Date { get; set; }
        public Image Img { get; set; }
        public FileType Type { get; set; }
        

    }

    public class FileDetailsComparer : IComparer<FileDetails>
    {
        private string column_name;
        private SortOrder sort_order;

        /// <summary>
        /// Only the exact names Size_Col and Date select those columns; any other name, including
        /// Path, sorts by Path.
        /// </summary>
        public FileDetailsComparer(string col_name, SortOrder sortorder)
        {
            column_name = col_name;
            sort_order = sortorder;
        }

        public int Compare(FileDetails x, FileDetails y)
        {
            // Stays 0 when the order is neither Ascending nor Descending, so such pairs compare
            // as equal.
            int n = 0;
            if (x == null || y == null)
                return 0;

            switch (column_name)
            {
                case "Size_Col":
                    if (!String.IsNullOrEmpty(x.Size) && !String.IsNullOrEmpty(y.Size))
                    {
                        if (sort_order == SortOrder.Ascending)
                        {
                            n = Util.GetSizeinBytes(x.Size).CompareTo(Util.GetSizeinBytes(y.Size));
                        }
                        // Descending swaps the two operands rather than negating the result, so a
                        // pair that gives -1 ascending gives 1 here.
                        if (sort_order == SortOrder.Descending)
                        {
                            n = Util.GetSizeinBytes(y.Size).CompareTo(Util.GetSizeinBytes(x.Size));
                        }
                    }
                    else
                    {
                        // When one or both sizes are empty, the empty side sorts first in
                        // ascending order and last in descending order.
                        if (sort_order == SortOrder.Ascending)
                        {
                            if (String.IsNullOrEmpty(x.Size) && String.IsNullOrEmpty(y.Size))
                                return 0;
                            else if (String.IsNullOrEmpty(x.Size))
                                return -1;
                            else if (String.IsNullOrEmpty(y.Size))
                                return 1;
                        }
                        else if (sort_order == SortOrder.Descending)
                        {
                            if (String.IsNullOrEmpty(x.Size) && String.IsNullOrEmpty(y.Size))
                                return 0;
                            else if (String.IsNullOrEmpty(y.Size))
                                return -1;
                            else if (String.IsNullOrEmpty(x.Size))
                                return 1;
                        }
                    }
                    break;
                case "Date":
                    if (!String.IsNullOrEmpty(x.Date) && !String.IsNullOrEmpty(y.Date))
                    {
                        if (sort_order == SortOrder.Ascending)
                        {
                            // Convert.ToDateTime parses with the current culture, and a string it
                            // cannot read throws out of the comparison and so out of the sort.
                            n = Convert.ToDateTime(x.Date).CompareTo(Convert.ToDateTime(y.Date));
                        }
                        if (sort_order == SortOrder.Descending)
                        {
                            n = Convert.ToDateTime(y.Date).CompareTo(Convert.ToDateTime(x.Date));
                        }
                    }
                    else
                    {
                        // Empty dates follow the same rule as empty sizes.
                        if (sort_order == SortOrder.Ascending)
                        {
                            if (String.IsNullOrEmpty(x.Date) && String.IsNullOrEmpty(y.Date))
                                return 0;
                            else if (String.IsNullOrEmpty(x.Date))
                                return -1;
                            else if (String.IsNullOrEmpty(y.Date))
                                return 1;
                        }
                        else if (sort_order == SortOrder.Descending)
                        {
                            if (String.IsNullOrEmpty(x.Date) && String.IsNullOrEmpty(y.Date))
                                return 0;
                            else if (String.IsNullOrEmpty(y.Date))
                                return -1;
                            else if (String.IsNullOrEmpty(x.Date))
                                return 1;
                        }
                    }
                    break;
                case "Path":
                default:
                    // An empty path sorts first ascending and last descending; two empty paths
                    // are equal.
                    if (String.IsNullOrEmpty(x.Path) != String.IsNullOrEmpty(y.Path))
                    {
                        // Example: with x empty and y "a" in ascending order, true == false is
                        // false, so n is -1 and x comes first; in descending order, true == true
                        // gives 1, so x comes last.
                        n = String.IsNullOrEmpty(x.Path) == (sort_order == SortOrder.Descending) ? 1 : -1;
                    }
                    else if (!String.IsNullOrEmpty(x.Path))
                    {
                        if (sort_order == SortOrder.Ascending)
                        {
                            // String.CompareTo is culture-sensitive and case-aware, so "a" and "A"
                            // do not compare as equal here.
                            n = x.Path.CompareTo(y.Path);
                        }
                        if (sort_order == SortOrder.Descending)
                        {
                            n = y.Path.CompareTo(x.Path);
                        }
                    }
                    break;
            }
            return n;   
        }
    }
}
