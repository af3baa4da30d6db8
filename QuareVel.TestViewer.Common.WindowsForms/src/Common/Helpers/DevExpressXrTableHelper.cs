using DevExpress.XtraReports.UI;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	public static class DevExpressXrTableHelper {
		/// <summary>
		/// Select a width on page and divide on count of columns.
		/// </summary>
		/// <param name="firstCellText">Title to set first cell.</param>
		/// <param name="totalNumberOfColumns">Number of columns for the row.</param>
		/// <returns></returns>
		public static XRTableRow CreateRow ( string firstCellText, int totalNumberOfColumns ) {
			XRTableRow row = new XRTableRow();

			XRTableCell titleCell = new XRTableCell {
				Text = firstCellText,
				WidthF = 96f
			};
			row.Cells.Add( titleCell );

			XRTableCell dataCell = new XRTableCell {
				WidthF = 140f
			};
			row.Cells.Add( dataCell );

			// The two leading cells take 96 + 140 of the 800 width. The remaining 564 is split
			// evenly among the other columns, for example 188 each for 5 columns.
			float width = 800f - titleCell.WidthF - dataCell.WidthF;
			width = width / ( totalNumberOfColumns - 2 );

			if ( totalNumberOfColumns > 2 ) {
				for ( int i = 2; i < totalNumberOfColumns; i++ ) {
					XRTableCell c = new XRTableCell {
						WidthF = width
					};
					row.Cells.Add( c );
				}
			}

			return row;
		}
		public static XRTableRow CreateRow ( int totalNumberOfColumns ) {
			XRTableRow row = new XRTableRow();

			return row;
		}

		/// <summary>
		/// Adds a new row at the bottom of the table.
		/// </summary>
		/// <param name="xrTable"></param>
		/// <param name="totalNumberOfColumns"></param>
		/// <returns></returns>
		public static XRTableRow AddRow ( XRTable xrTable, int totalNumberOfColumns ) {
			// The row is appended to the table without cells. Cells are added with AddCell.
			XRTableRow row = new XRTableRow();
			xrTable.Rows.Add( row );
			return row;
		}

		/// <summary>
		/// Adds a new cell to a row.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="text"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <returns></returns>
		public static XRTableCell AddCell ( XRTableRow row, string text, float? width = null, float? height = null ) {
			XRTableCell cell = new XRTableCell {
				Text = text
			};
			// Width and height are set only when given. Otherwise the XRTableCell defaults apply.
			if ( width != null ) {
				cell.WidthF = width.Value;
			}

			if ( height != null ) {
				cell.HeightF = height.Value;
			}

			row.Cells.Add( cell );
			return cell;
		}
	}
}
