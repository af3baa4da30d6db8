// Plain stand-in for DevExpress (not served here): lays a report's bands out on pages. Each band is printed
// with its data row: the control's bindings are applied, its BeforePrint is raised, and what it then holds
// becomes a brick; tables share their width among the cells, sub-reports print their own bands in place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI;

internal sealed class ReportRenderer
{
	public ReportRenderer(XtraReport report)
	{
		_report = report;
		_scale = report.DocumentUnitsPerReportUnit;
	}

	/// <summary>The pages of the report, with its page bands on each.</summary>
	public IList<Page> Render()
	{
		var blocks = BuildBlocks(_report, null, true);
		if (blocks == null) return _pages;

		_pageSize = new SizeF(_report.PageWidth * _scale, _report.PageHeight * _scale);
		_hasReportHeader = _report.Bands.OfType<ReportHeaderBand>().Any(band => band.Visible);

		StartPage();
		foreach (var block in blocks)
		{
			bool pageHasBody = _y > _bodyTop;
			// A band's block is moved whole to a new page when it does not fit, and a block taller
			// than the page body overflows it; DevExpress instead splits a band's content across
			// pages unless the band is set to keep together.
			if (pageHasBody && (_breakPending || _y + block.Height > _bodyBottom))
			{
				EndPage();
				StartPage();
			}

			_breakPending = block.BreakAfter;
			Put(block, _y);
			_y += block.Height;
		}

		EndPage();

		foreach (var page in _pages)
			foreach (var brick in page.InnerBricks.OfType<PageInfoBrick>())
				brick.Text = string.Format(brick.Format, page.Index + 1, _pages.Count);

		return _pages;
	}

	#region Bands

	private sealed class Block
	{
		public readonly List<VisualBrick> Bricks = new();
		public float Height;
		public bool BreakAfter;
	}

	/// <summary>The printed bands of a report part in order, or null when its BeforePrint cancels it.</summary>
	private List<Block> BuildBlocks(XtraReportBase report, object parentRow, bool isRoot)
	{
		var blocks = new List<Block>();
		var args = new PrintEventArgs();
		report.ApplyBindings(parentRow, null);
		report.OnBeforePrint(args);
		if (args.Cancel || !report.Visible) return report is XtraReport ? null : blocks;

		object rowSource = report.DataSource;
		IList rows;
		if (report.DataSource != null)
		{
			rows = DataRows.Of(report.DataSource);
			if (!string.IsNullOrEmpty(report.DataMember))
			{
				rowSource = DataRows.GetMemberValue(rows.FirstOrDefaultRow(), report.DataMember);
				rows = DataRows.Of(rowSource);
			}
		}
		else if (!string.IsNullOrEmpty(report.DataMember))
		{
			rowSource = DataRows.GetMemberValue(parentRow, report.DataMember);
			rows = DataRows.Of(rowSource);
		}
		else
		{
			rowSource = null;
			rows = new[] { parentRow };
		}

		// A report (not a detail report band) whose data source holds no row prints its detail once.
		if (rows.Count == 0 && report is XtraReport)
		{
			rows = new object[] { null };
		}

		object firstRow = rows.FirstOrDefaultRow();
		var bands = report.Bands.ToList();

		if (!isRoot)
		{
			// Page header and footer bands of a nested report print inline with its other bands
			// here, unlike DevExpress, which does not print the page header and footer bands of a
			// subreport.
			AddBands(blocks, bands.OfType<PageHeaderBand>(), firstRow, rowSource);
		}

		AddBands(blocks, bands.OfType<ReportHeaderBand>(), firstRow, rowSource);
		// Group header bands print once before all rows and group footers once after them in this
		// stub, whatever their group fields, unlike DevExpress, which repeats them for each group
		// of rows.
		AddBands(blocks, bands.OfType<GroupHeaderBand>().OrderByDescending(band => band.Level), firstRow, rowSource);

		foreach (object row in rows)
		{
			AddBands(blocks, bands.OfType<DetailBand>(), row, rowSource);
			foreach (var detailReport in bands.OfType<DetailReportBand>().OrderBy(band => band.Level))
			{
				var detailBlocks = BuildBlocks(detailReport, row, false);
				if (detailBlocks != null) blocks.AddRange(detailBlocks);
			}
		}

		AddBands(blocks, bands.OfType<GroupFooterBand>().OrderBy(band => band.Level), firstRow, rowSource);
		AddBands(blocks, bands.OfType<ReportFooterBand>(), firstRow, rowSource);

		if (!isRoot)
		{
			AddBands(blocks, bands.OfType<PageFooterBand>(), firstRow, rowSource);
		}

		return blocks;
	}

	private void AddBands(List<Block> blocks, IEnumerable<Band> bands, object row, object rowSource)
	{
		foreach (var band in bands) AddBand(blocks, band, row, rowSource);
	}

	private void AddBand(List<Block> blocks, Band band, object row, object rowSource)
	{
		var args = new PrintEventArgs();
		band.ApplyBindings(row, rowSource);
		band.OnBeforePrint(args);
		if (args.Cancel || !band.Visible) return;

		var block = new Block();

		float bottom = band.HeightF;
		foreach (var control in band.Controls.ToList())
		{
			bottom = Math.Max(bottom, PrintControl(control, row, rowSource, 0, 0, block));
		}

		block.Height = bottom * _scale;
		blocks.Add(block);

		foreach (var subBand in band.SubBands.ToList()) AddBand(blocks, subBand, row, rowSource);
	}

	#endregion

	#region Controls

	/// <summary>Prints a control at its place below (x, y) in report units; returns its bottom.</summary>
	private float PrintControl(XRControl control, object row, object rowSource, float x, float y, Block block)
	{
		var args = new PrintEventArgs();
		control.ApplyBindings(row, rowSource);
		control.OnBeforePrint(args);
		if (args.Cancel || !control.Visible) return 0;

		float left = x + control.LeftF;
		float top = y + control.TopF;
		float bottom = top + control.HeightF;
		var bounds = new RectangleF(left, top, control.WidthF, control.HeightF);

		switch (control)
		{
			case XRSubreport subreport:
				if (subreport.ReportSource != null)
				{
					var subBlocks = BuildBlocks(subreport.ReportSource, null, false) ?? new List<Block>();
					float offset = top * _scale;
					foreach (var subBlock in subBlocks)
					{
						foreach (var brick in subBlock.Bricks)
						{
							brick.Location = new PointF(brick.Location.X + left * _scale, brick.Location.Y + offset);
							block.Bricks.Add(brick);
						}

						offset += subBlock.Height;
					}

					bottom = Math.Max(bottom, offset / _scale);
				}

				return bottom;

			case XRPageBreak:
				// The break takes effect only after the whole band in this stub, unlike
				// DevExpress, which breaks the page at the page break control's own position
				// within the band.
				block.BreakAfter = true;
				return top;

			case XRTable table:
				return Math.Max(bottom, PrintTable(table, row, rowSource, left, top, block));

			case XRPictureBox pictureBox:
				if (pictureBox.Image != null) block.Bricks.Add(new ImageBrick { Image = pictureBox.Image, Location = Scale(bounds.Location), Size = Scale(bounds.Size) });
				break;

			case WinControlContainer container:
				AddControlBricks(container.WinControl, bounds, block);
				break;

			case PrintableComponentContainer container:
				AddControlBricks(container.PrintableComponent as Control, bounds, block);
				break;

			case XRPageInfo pageInfo:
				block.Bricks.Add(new PageInfoBrick
				{
					Format = string.IsNullOrEmpty(pageInfo.TextFormatString) ? (pageInfo.PageInfo == PageInfo.NumberOfTotal ? "{0} / {1}" : "{0}") : pageInfo.TextFormatString,
					Font = pageInfo.EffectiveFont,
					TextAlignment = pageInfo.TextAlignment,
					Location = Scale(bounds.Location),
					Size = Scale(bounds.Size),
				});
				break;

			case XRLine:
				block.Bricks.Add(new VisualBrick { Sides = BorderSide.Top, ForeColor = control.ForeColor, Location = Scale(bounds.Location), Size = Scale(bounds.Size) });
				break;

			default:
				block.Bricks.Add(TextBrickOf(control, bounds));
				break;
		}

		foreach (var child in control.Controls.ToList())
		{
			bottom = Math.Max(bottom, PrintControl(child, row, rowSource, left, top, block));
		}

		return bottom;
	}

	/// <summary>Prints the rows of a table one below the other, each row's cells side by side by weight.</summary>
	private float PrintTable(XRTable table, object row, object rowSource, float left, float top, Block block)
	{
		var tableRows = table.Rows.ToList();
		float rowTop = top;
		foreach (var tableRow in tableRows)
		{
			var args = new PrintEventArgs();
			tableRow.ApplyBindings(row, rowSource);
			tableRow.OnBeforePrint(args);
			if (args.Cancel || !tableRow.Visible) continue;

			float rowHeight = tableRow.HeightF > 0 ? tableRow.HeightF : table.HeightF / Math.Max(1, tableRows.Count);
			var cells = tableRow.Cells.ToList();
			double totalWeight = cells.Sum(cell => cell.Weight);
			float cellLeft = left;
			float rowBottom = rowTop + rowHeight;
			foreach (var cell in cells)
			{
				float width = table.WidthF > 0 && totalWeight > 0 ? (float)(table.WidthF * cell.Weight / totalWeight) : cell.WidthF;
				var cellArgs = new PrintEventArgs();
				cell.ApplyBindings(row, rowSource);
				cell.OnBeforePrint(cellArgs);
				if (!cellArgs.Cancel && cell.Visible)
				{
					block.Bricks.Add(TextBrickOf(cell, new RectangleF(cellLeft, rowTop, width, rowHeight)));
					foreach (var child in cell.Controls.ToList())
					{
						rowBottom = Math.Max(rowBottom, PrintControl(child, row, rowSource, cellLeft, rowTop, block));
					}
				}

				cellLeft += width;
			}

			rowTop = rowBottom;
		}

		return rowTop;
	}

	private TextBrick TextBrickOf(XRControl control, RectangleF bounds) => new()
	{
		Text = control.Text ?? string.Empty,
		Font = control.EffectiveFont,
		TextAlignment = control.TextAlignment,
		ForeColor = control.ForeColor,
		BackColor = control.BackColor,
		Sides = control.Borders,
		Location = Scale(bounds.Location),
		Size = Scale(bounds.Size),
	};

	/// <summary>A Windows Forms control prints as its picture and the text it shows.</summary>
	private void AddControlBricks(Control control, RectangleF bounds, Block block)
	{
		if (control == null) return;

		if (control.Width > 0 && control.Height > 0)
		{
			try
			{
				var image = new Bitmap(control.Width, control.Height);
				control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
				block.Bricks.Add(new ImageBrick { Image = image, Location = Scale(bounds.Location), Size = Scale(bounds.Size) });
			}
			catch (Exception)
			{
				// A control that can't draw itself here prints its text only.
			}
		}

		string text = control is IPrintableText printable ? printable.GetPrintText() : control.Text;
		if (!string.IsNullOrEmpty(text))
		{
			block.Bricks.Add(new TextBrick { TextOnly = block.Bricks.LastOrDefault() is ImageBrick, Text = text, Font = new DevExpress.Drawing.DXFont("Arial", 9f), Location = Scale(bounds.Location), Size = Scale(bounds.Size) });
		}
	}

	#endregion

	#region Pages

	private void StartPage()
	{
		_page = new Page(_pageSize);
		_pages.Add(_page);
		float topMargin = _report.Margins.Top * _scale;
		float bottomMargin = _report.Margins.Bottom * _scale;

		var marginBlocks = new List<Block>();
		AddBands(marginBlocks, _report.Bands.OfType<TopMarginBand>(), null, null);
		PutStacked(marginBlocks, 0);

		var footerBlocks = new List<Block>();
		bool firstPage = _pages.Count == 1;
		AddBands(footerBlocks, _report.Bands.OfType<PageFooterBand>().Where(band => PrintsOn(band, firstPage)), null, null);
		_pendingFooter = footerBlocks;
		_bodyBottom = _pageSize.Height - bottomMargin - footerBlocks.Sum(footer => footer.Height);

		var headerBlocks = new List<Block>();
		AddBands(headerBlocks, _report.Bands.OfType<PageHeaderBand>().Where(band => PrintsOn(band, firstPage)), null, null);
		_y = topMargin + PutStacked(headerBlocks, topMargin);
		_bodyTop = _y;
		_breakPending = false;
	}

	private void EndPage()
	{
		PutStacked(_pendingFooter, _bodyBottom);

		var marginBlocks = new List<Block>();
		AddBands(marginBlocks, _report.Bands.OfType<BottomMarginBand>(), null, null);
		PutStacked(marginBlocks, _pageSize.Height - _report.Margins.Bottom * _scale);

		var watermark = _report.Watermark;
		if (!string.IsNullOrEmpty(watermark?.Text))
		{
			_page.InnerBricks.Add(new TextBrick
			{
				Text = watermark.Text,
				Font = watermark.Font ?? new DevExpress.Drawing.DXFont("Arial", 50f),
				ForeColor = watermark.ForeColor,
				TextAlignment = TextAlignment.MiddleCenter,
				Location = new PointF(0, _pageSize.Height / 2 - 150),
				Size = new SizeF(_pageSize.Width, 300),
			});
		}
	}

	/// <summary>Page bands set not to print with the report header leave out the first page when the report has one.</summary>
	private bool PrintsOn(PageBand band, bool firstPage) => band.PrintOn switch
	{
		PrintOnPages.NotWithReportHeader or PrintOnPages.NotWithReportHeaderAndReportFooter => !(firstPage && _hasReportHeader),
		_ => true,
	};

	private float PutStacked(List<Block> blocks, float top)
	{
		float height = 0;
		foreach (var block in blocks)
		{
			Put(block, top + height);
			height += block.Height;
		}

		return height;
	}

	private void Put(Block block, float top)
	{
		float left = _report.Margins.Left * _scale;
		foreach (var brick in block.Bricks)
		{
			brick.Location = new PointF(brick.Location.X + left, brick.Location.Y + top);
			_page.InnerBricks.Add(brick);
		}
	}

	#endregion

	private PointF Scale(PointF point) => new(point.X * _scale, point.Y * _scale);

	private SizeF Scale(SizeF size) => new(size.Width * _scale, size.Height * _scale);

	private readonly XtraReport _report;
	private readonly float _scale;
	private readonly List<Page> _pages = new();
	private SizeF _pageSize;
	private Page _page;
	private float _y;
	private float _bodyTop;
	private float _bodyBottom;
	private bool _breakPending;
	private bool _hasReportHeader;
	private List<Block> _pendingFooter = new();
}

/// <summary>The page number text, filled in once the pages are counted.</summary>
internal sealed class PageInfoBrick : TextBrick
{
	public string Format { get; set; } = "{0}";
}

/// <summary>A Windows Forms control that tells the text a report prints for it.</summary>
public interface IPrintableText
{
	string GetPrintText();
}
