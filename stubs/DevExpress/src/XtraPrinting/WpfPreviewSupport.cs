// Plain stand-in for DevExpress (not served here): what the WPF print preview reaches in a report, its
// document source and printing system, the event for edits made in fields of the shown
// document (the stand-in's preview has no field editors, so nothing raises it), and the PDF export
// of the printing system's pages.
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraPrinting
{
	/// <summary>Something that builds a document in a printing system.</summary>
	public interface IDocumentSource
	{
		PrintingSystemBase PrintingSystemBase { get; }
	}

	public abstract partial class Brick
	{
		/// <summary>The report control that printed this brick.</summary>
		public object? BrickOwner { get; set; }
	}

	/// <summary>A field of the shown document that the user edits.</summary>
	public class EditingField
	{
		public EditingField(Brick brick) => Brick = brick;

		public Brick Brick { get; }

		public object? EditValue { get; set; }
	}

	public class EditingFieldEventArgs : EventArgs
	{
		public EditingFieldEventArgs(EditingField editingField) => EditingField = editingField;

		public EditingField EditingField { get; }
	}

	public partial class PdfExportOptions
	{
		public bool ConvertImagesToJpeg { get; set; }
	}

	public partial class PrintingSystemBase
	{
		public event EventHandler<EditingFieldEventArgs>? EditingFieldChanged;

		/// <summary>Writes the pages built so far to a PDF file.</summary>
		public void ExportToPdf(string path, PdfExportOptions options)
		{
			// The pages are handed to the report exporter through a report that holds only them.
			var carrier = new XtraReport();
			carrier.PrintingSystem.SetPages(Pages.ToList());
			carrier.ExportOptions.Pdf.Compressed = options.Compressed;
			carrier.ExportOptions.Pdf.ImageQuality = options.ImageQuality;
			using var stream = File.Create(path);
			DocumentExporter.WritePdf(carrier, stream);
		}
	}
}

namespace DevExpress.XtraReports
{
	/// <summary>A report as the print preview sees it.</summary>
	public interface IReport : IDocumentSource, IDisposable
	{
		void CreateDocument();
	}
}

namespace DevExpress.XtraReports.UI
{
	public partial class XtraReport : IReport
	{
		PrintingSystemBase IDocumentSource.PrintingSystemBase => PrintingSystem;
	}
}
