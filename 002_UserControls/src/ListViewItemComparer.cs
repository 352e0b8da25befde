using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace UserControls
{
	// This class provides a mechanism for sorting items in a list view according to column types

	// Items are sorted on the column type held in the column header's Tag

	internal class ListViewItemComparer : IComparer
	{
		private int col;
		private SortOrder sortOrder;
		private ColumnHeader columnHeader;
		private CaseInsensitiveComparer ObjectCompare = new CaseInsensitiveComparer();

		private bool bDateColumn = false;

		public ListViewItemComparer( int column, SortOrder order, bool IsDateTimeColumn )
		{
			col = column;
			sortOrder = order;
			bDateColumn = IsDateTimeColumn;
		}

		// Sorting class constructor
		public ListViewItemComparer( ColumnHeader column, SortOrder sortorder )
		{
			// Store the column information
			columnHeader = column;

			// Store the initial sort order
			sortOrder = sortorder;
		}			

		// Compare method to sort list view
		public int Compare( object x, object y )
		{
			int compareResult = 0;

			try
			{
				string cHeader = bDateColumn ? "DateTime" : "string" ; 
				int index = columnHeader != null ? columnHeader.Index : col;
				// Without a Tag the result stays 0 and no rows move; the column-index constructor
				// has no header and sorts its column as dates or as text by its date flag.
				if(columnHeader == null || columnHeader.Tag != null)                                
				{
					if(columnHeader != null)
						cHeader = columnHeader.Tag.ToString();  
					string xString = ((ListViewItem)x).SubItems[index].Text;
					string yString =((ListViewItem)y).SubItems[index].Text;

					switch (cHeader)
					{
						case "DateTime":
                            string synLocal = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                            string synLongTime = "yyyy/MM/dd H:mm:ss";
                            string[] synTimeforamts = new string[2] { synLocal, synLongTime };

                            // An empty cell sorts as this fixed time on the first day, so it lands
                            // before every parsed date; a string matching neither format throws
                            // and the whole comparison becomes 0.
                            DateTime synX = new DateTime(1, 1, 1, 12, 0, 0, 0);
							if (!string.IsNullOrEmpty(xString))
                                synX = DateTime.ParseExact(xString, synTimeforamts, CultureInfo.CurrentCulture, DateTimeStyles.None);

							DateTime synY = new DateTime(1, 1, 1, 12, 0, 0, 0);
							if(!string.IsNullOrEmpty(yString))
                                synY = DateTime.ParseExact(yString, synTimeforamts, CultureInfo.CurrentCulture, DateTimeStyles.None);

							compareResult = synX.CompareTo(synY);
							break;

						case "TimeSpan":
							// Empty cells get minus one second so they sort below any parsed span;
							// if TryParse fails it sets the span to zero.
							TimeSpan ts1 = new TimeSpan(0,0,-1);
							if(!string.IsNullOrEmpty(xString))
								TimeSpan.TryParse(xString, out ts1);

							TimeSpan ts2 = new TimeSpan(0,0,-1);
							if(!string.IsNullOrEmpty(yString))
								TimeSpan.TryParse(yString, out ts2);

							compareResult = ts1.CompareTo(ts2);
							break;

                        case "formattedsize":
							// Empty sizes sort as -1, below any size in bytes.
							long size1 = -1;
							if(!string.IsNullOrEmpty(xString))
								size1 = IDComponent.Utility.Util.GetSizeinBytes(xString);

							long size2 = -1;
							if(!string.IsNullOrEmpty(yString))
								size2 = IDComponent.Utility.Util.GetSizeinBytes(yString);

							compareResult = size1.CompareTo(size2);
							break;
                        
						case "long":
							// A failed TryParse writes 0 rather than keeping -1, so unparsable
							// text sorts with zero while empty cells sort below it.
							long i1 = -1;
							if(!string.IsNullOrEmpty(xString))
								long.TryParse(xString, out i1);

							long i2 = -1;
							if(!string.IsNullOrEmpty(yString))
								long.TryParse(yString, out i2);	

							compareResult = i1.CompareTo(i2);
							break;

						case "int":
							int j1 = -1;
							if(!string.IsNullOrEmpty(xString))
								int.TryParse(xString, out j1);

							int j2 = -1;
							if(!string.IsNullOrEmpty(yString))
								int.TryParse(yString, out j2);	

							compareResult = j1.CompareTo(j2);
							break;

						default:		// always string ( ascending, descending )
							compareResult = String.Compare(xString, yString);
							break;
					}

					// Negating after the switch flips every column type, so each case only orders
					// ascending.
					if(sortOrder == SortOrder.Descending)
						compareResult *= -1;
				}
			}
			catch
			{
				compareResult = 0;
			}

			return compareResult;
		}
	}
}
