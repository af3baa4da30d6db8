// Plain stand-in for DevExpress (not served here): the font, margins and paper kinds that the reports set.
using System.Drawing;

namespace DevExpress.Drawing
{
	public enum DXGraphicsUnit { World, Display, Pixel, Point, Inch, Document, Millimeter }

	public enum DXFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }

	/// <summary>An image file format, made from the System.Drawing one.</summary>
	public sealed class DXImageFormat
	{
		private DXImageFormat(System.Drawing.Imaging.ImageFormat format) => ImageFormat = format;

		public System.Drawing.Imaging.ImageFormat ImageFormat { get; }

		public static DXImageFormat Png { get; } = new(System.Drawing.Imaging.ImageFormat.Png);

		public static explicit operator DXImageFormat(System.Drawing.Imaging.ImageFormat format) => new(format);
	}

	/// <summary>A font by name, size in points and style.</summary>
	public class DXFont
	{
		public DXFont(string name, float size, DXFontStyle style = DXFontStyle.Regular)
		{
			Name = name;
			Size = size;
			Style = style;
		}

		public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit, byte charSet = 1) : this(name, size, style)
		{
			Unit = unit;
		}

		public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit, DXFontAdditionalProperty[] additionalProperties) : this(name, size, style)
		{
			Unit = unit;
		}

		public DXGraphicsUnit Unit { get; } = DXGraphicsUnit.Point;

		public string Name { get; }
		public float Size { get; }
		public DXFontStyle Style { get; }
		public bool Bold => (Style & DXFontStyle.Bold) != 0;
		public bool Italic => (Style & DXFontStyle.Italic) != 0;

		public Font ToFont() => new(Name, Size, (FontStyle)(int)Style);

		public static implicit operator Font(DXFont font) => font?.ToFont();

		public static implicit operator DXFont(Font font) => font == null ? null : new(font.Name, font.Size, (DXFontStyle)(int)font.Style);
	}

	/// <summary>A named font setting beyond name, size and style (such as the GDI character set).</summary>
	public class DXFontAdditionalProperty
	{
		public DXFontAdditionalProperty(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }

		public object Value { get; }
	}

	/// <summary>Page margins in report units (hundredths of an inch).</summary>
	public class DXMargins
	{
		public DXMargins() { }

		public DXMargins(float left, float right, float top, float bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}

		public float Left { get; set; }
		public float Right { get; set; }
		public float Top { get; set; }
		public float Bottom { get; set; }

		public static implicit operator DXMargins(System.Drawing.Printing.Margins margins) => margins == null ? null : new(margins.Left, margins.Right, margins.Top, margins.Bottom);
	}
}

namespace DevExpress.Drawing.Printing
{
	public enum DXPaperKind { Custom = 0, Letter = 1, A4 = 9, A5 = 11 }
}
