// Plain stand-in for DevExpress (not served here): a report that builds its document from its bands and data
// rows, and writes the text its controls hold after binding to PDF, image or text files.
using System.Collections.Generic;
using System.IO;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI;

public partial class XtraReport : XtraReportBase, System.ComponentModel.ISupportInitialize
{
	public XtraReport()
	{
		PrintingSystem = new PrintingSystemBase();
	}

	public override BandKind BandKind => BandKind.DetailReport;

	public DXPaperKind PaperKind
	{
		get => _paperKind;
		set
		{
			_paperKind = value;
			// Page sizes here are always in hundredths of an inch, whatever ReportUnit is, and
			// only A4, Letter and A5 change them. DevExpress gives every paper kind its size in
			// the report's own unit.
			switch (value)
			{
				case DXPaperKind.A4:
					PageWidth = 827;
					PageHeight = 1169;
					break;
				case DXPaperKind.Letter:
					PageWidth = 850;
					PageHeight = 1100;
					break;
				case DXPaperKind.A5:
					PageWidth = 583;
					PageHeight = 827;
					break;
			}
		}
	}

	public int PageWidth { get; set; } = 850;

	public int PageHeight { get; set; } = 1100;

	public DXMargins Margins { get; set; } = new(100, 100, 100, 100);

	/// <summary>
	/// Setting this unit here rescales nothing. In DevExpress the setter converts the page size,
	/// margins and controls to the new unit.
	/// </summary>
	public ReportUnit ReportUnit { get; set; } = ReportUnit.HundredthsOfAnInch;

	public XRControlStyleSheet StyleSheet { get; } = new();

	public Watermark Watermark { get; } = new();

	public ExportOptions ExportOptions { get; } = new();

	public PrintingSystemBase PrintingSystem { get; }

	public bool RequestParameters { get; set; } = true;

	/// <summary>Components the designer keeps with the report, such as its data sources.</summary>
	public List<System.ComponentModel.IComponent> ComponentStorage { get; } = new();

	public string DisplayName { get; set; } = string.Empty;

	public string Version { get; set; } = string.Empty;

	public PageList Pages => PrintingSystem.Pages;

	public void BeginInit() { }

	public void EndInit() { }

	public void SuspendLayout() { }

	public void ResumeLayout() { }

	/// <summary>Prints the bands with their data into pages of bricks.</summary>
	public void CreateDocument()
	{
		PrintingSystem.SetPages(new ReportRenderer(this).Render());
	}

	public void ExportToPdf(string path)
	{
		using var stream = File.Create(path);
		ExportToPdf(stream);
	}

	public void ExportToPdf(Stream stream)
	{
		EnsureDocument();
		DocumentExporter.WritePdf(this, stream);
	}

	public void ExportToImage(string path)
	{
		using var stream = File.Create(path);
		ExportToImage(stream);
	}

	public void ExportToImage(Stream stream)
	{
		EnsureDocument();
		DocumentExporter.WriteImage(this, stream, (ExportOptions.Image.Format ?? DXImageFormat.Png).ImageFormat);
	}

	public void ExportToText(string path)
	{
		using var stream = File.Create(path);
		ExportToText(stream);
	}

	public void ExportToText(Stream stream)
	{
		EnsureDocument();
		var writer = new StreamWriter(stream);
		writer.Write(DocumentExporter.ToText(Pages, ExportOptions.Text.Separator));
		writer.Flush();
	}

	internal float DocumentUnitsPerReportUnit => ReportUnit == ReportUnit.TenthsOfAMillimeter ? 300f / 254f : 3f;

	private void EnsureDocument()
	{
		if (Pages.Count == 0) CreateDocument();
	}

	private DXPaperKind _paperKind = DXPaperKind.Letter;
}

