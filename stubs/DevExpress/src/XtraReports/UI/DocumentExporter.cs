// Plain stand-in for DevExpress (not served here): writes a report's pages as text, as PDF (through PDFsharp)
// or as an image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraReports.UI;

internal static class DocumentExporter
{
	/// <summary>The texts of each page, line by line from the top; texts on one line are joined by the separator.</summary>
	public static string ToText(IEnumerable<Page> pages, string separator)
	{
		var text = new StringBuilder();
		foreach (var page in pages)
		{
			if (text.Length > 0) text.AppendLine();

			// A text of several lines counts as one text for each line, one font height below the other.
			var texts = TextBricks(page).Where(brick => !string.IsNullOrWhiteSpace(brick.Text))
				.SelectMany(brick => brick.Text.Replace("\r\n", "\n").Split('\n').Select((lineText, index) =>
					(Y: brick.Location.Y + index * (brick.Font?.Size ?? 9.75f) * 300f / 72f * 1.2f, brick.Location.X, Text: lineText)))
				.OrderBy(item => item.Y).ThenBy(item => item.X).ToList();
			float lineTop = float.MinValue;
			var line = new List<(float Y, float X, string Text)>();
			foreach (var item in texts)
			{
				if (line.Count > 0 && item.Y - lineTop > SameLineTolerance)
				{
					AppendLine(text, line, separator);
					line.Clear();
				}

				if (line.Count == 0) lineTop = item.Y;
				line.Add(item);
			}

			if (line.Count > 0) AppendLine(text, line, separator);
		}

		return text.ToString();
	}

	/// <summary>
	/// PDFsharp reads the current region (for a page's default size), which Mono refuses for a neutral culture
	/// such as the program's "en"; the library exports under any culture, so a neutral culture is taken as its
	/// specific culture for the export's duration.
	/// </summary>
	public static void WritePdf(XtraReport report, Stream stream)
	{
		var culture = CultureInfo.CurrentCulture;
		if (culture.IsNeutralCulture)
			CultureInfo.CurrentCulture = CultureInfo.CreateSpecificCulture(culture.Name);
		try
		{
			WritePdfPages(report, stream);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	private static void WritePdfPages(XtraReport report, Stream stream)
	{
		GlobalFontSettings.FallbackFontResolver ??= new PdfSharp.Snippets.Font.FailsafeFontResolver();

		using var document = new PdfDocument();
		document.Options.CompressContentStreams = report.ExportOptions.Pdf.Compressed;
		foreach (var page in report.Pages)
		{
			var pdfPage = document.AddPage();
			pdfPage.Width = XUnit.FromPoint(ToPoints(page.PageSize.Width));
			pdfPage.Height = XUnit.FromPoint(ToPoints(page.PageSize.Height));
			using var graphics = XGraphics.FromPdfPage(pdfPage);
			foreach (var brick in AllBricks(page))
			{
				var rect = new XRect(ToPoints(brick.Location.X), ToPoints(brick.Location.Y), ToPoints(brick.Size.Width), ToPoints(brick.Size.Height));
				switch (brick)
				{
					case TextBrick textBrick when !string.IsNullOrEmpty(textBrick.Text) && !textBrick.TextOnly:
						var font = new XFont(textBrick.Font?.Name ?? "Arial", textBrick.Font?.Size ?? 9.75, textBrick.Font?.Bold == true ? XFontStyleEx.Bold : XFontStyleEx.Regular);
						var brush = new XSolidBrush(XColor.FromArgb(textBrick.ForeColor.ToArgb()));
						var textLines = textBrick.Text.Replace("\r\n", "\n").Split('\n');
						var (horizontal, vertical) = Placement(textBrick.TextAlignment);
						double lineTop = rect.Y + vertical * Math.Max(0, rect.Height - textLines.Length * font.Height) / 2;
						var format = horizontal == 1 ? XStringFormats.TopCenter : horizontal == 2 ? XStringFormats.TopRight : XStringFormats.TopLeft;
						foreach (var textLine in textLines)
						{
							graphics.DrawString(textLine, font, brush, new XRect(rect.X, lineTop, Math.Max(rect.Width, 1), font.Height), format);
							lineTop += font.Height;
						}

						break;

					case ImageBrick { Image: not null } imageBrick:
						using (var imageStream = new MemoryStream())
						{
							imageBrick.Image.Save(imageStream, ImageFormat.Png);
							imageStream.Position = 0;
							using var image = XImage.FromStream(imageStream);
							graphics.DrawImage(image, rect);
						}

						break;
				}
			}
		}

		document.Save(stream, false);
	}

	/// <summary>All pages drawn one below the other into one picture.</summary>
	public static void WriteImage(XtraReport report, Stream stream, ImageFormat format)
	{
		const float pixelsPerDocumentUnit = 96f / 300f;
		var pages = report.Pages;
		int width = (int)Math.Ceiling(pages.Select(page => page.PageSize.Width).DefaultIfEmpty(300).Max() * pixelsPerDocumentUnit);
		int height = (int)Math.Ceiling(pages.Sum(page => page.PageSize.Height) * pixelsPerDocumentUnit);
		using var bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
		using (var graphics = Graphics.FromImage(bitmap))
		{
			graphics.Clear(Color.White);
			graphics.ScaleTransform(pixelsPerDocumentUnit, pixelsPerDocumentUnit);
			foreach (var page in pages)
			{
				Draw(graphics, page);
				graphics.TranslateTransform(0, page.PageSize.Height);
			}
		}

		bitmap.Save(stream, format);
	}

	private static void Draw(Graphics graphics, Page page)
	{
		foreach (var brick in AllBricks(page))
		{
			var rect = new RectangleF(brick.Location, brick.Size);
			switch (brick)
			{
				case TextBrick textBrick when !string.IsNullOrEmpty(textBrick.Text) && !textBrick.TextOnly:
					var (horizontal, vertical) = Placement(textBrick.TextAlignment);
					using (var font = new Font(textBrick.Font?.Name ?? "Arial", (textBrick.Font?.Size ?? 9.75f) * 300f / 72f, textBrick.Font?.Bold == true ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
					using (var brush = new SolidBrush(textBrick.ForeColor))
					using (var format = new StringFormat { Alignment = (StringAlignment)horizontal, LineAlignment = (StringAlignment)vertical })
					{
						graphics.DrawString(textBrick.Text, font, brush, rect, format);
					}

					break;

				case ImageBrick { Image: not null } imageBrick:
					graphics.DrawImage(imageBrick.Image, rect);
					break;
			}
		}
	}

	private static IEnumerable<VisualBrick> AllBricks(Page page)
	{
		var iterator = new NestedBrickIterator(page.InnerBricks);
		while (iterator.MoveNext())
			if (iterator.CurrentBrick is VisualBrick brick) yield return brick;
	}

	private static IEnumerable<TextBrick> TextBricks(Page page) => AllBricks(page).OfType<TextBrick>();

	private static void AppendLine(StringBuilder text, List<(float Y, float X, string Text)> line, string separator)
	{
		text.AppendLine(string.Join(separator, line.OrderBy(item => item.X).Select(item => item.Text).Where(item => item.Length > 0)));
	}

	/// <summary>Where a text sits in its box: 0 near, 1 centre, 2 far, across and down.</summary>
	private static (int Horizontal, int Vertical) Placement(TextAlignment alignment)
	{
		string name = alignment.ToString();
		int vertical = name.StartsWith("Middle") ? 1 : name.StartsWith("Bottom") ? 2 : 0;
		int horizontal = name.EndsWith("Center") ? 1 : name.EndsWith("Right") ? 2 : 0;
		return (horizontal, vertical);
	}

	private static double ToPoints(float documentUnits) => documentUnits * 72d / 300d;

	/// <summary>Texts whose tops lie within this distance (1/300 inch) count as one line.</summary>
	private const float SameLineTolerance = 15f;
}
