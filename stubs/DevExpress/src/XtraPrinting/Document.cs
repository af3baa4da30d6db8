// Plain stand-in for DevExpress (not served here): a built report document, its pages and the bricks
// (placed texts and pictures, in 1/300 inch) on them.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
	/// <summary>Something placed on a page.</summary>
	public abstract partial class Brick
	{
		public virtual IList<Brick> InnerBricks { get; } = new List<Brick>();
	}

	/// <summary>A brick with a place and size on the page, in document units (1/300 inch).</summary>
	public class VisualBrick : Brick
	{
		public PointF Location { get; set; }
		public SizeF Size { get; set; }
		public RectangleF Rect => new(Location, Size);
		public BorderSide Sides { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; } = Color.Black;
	}

	public class TextBrick : VisualBrick
	{
		public string Text { get; set; } = string.Empty;
		public DevExpress.Drawing.DXFont Font { get; set; }
		public TextAlignment TextAlignment { get; set; }

		/// <summary>Text that only the text export writes, as for a control already printed as its picture.</summary>
		public bool TextOnly { get; set; }
	}

	public class ImageBrick : VisualBrick
	{
		public Image Image { get; set; }
	}

	public class Page
	{
		public Page(SizeF pageSize) => PageSize = pageSize;

		/// <summary>The page size in document units.</summary>
		public SizeF PageSize { get; }

		public IList<Brick> InnerBricks { get; } = new List<Brick>();

		public int Index { get; internal set; }
	}

	public class PageList : ReadOnlyCollection<Page>
	{
		internal PageList(IList<Page> pages) : base(pages) { }
	}

	public class Document
	{
		/// <summary>Zero leaves the scale factor in force; above zero fits the content to that many pages' width.</summary>
		public int AutoFitToPagesWidth { get; set; }

		public float ScaleFactor { get; set; } = 1f;
	}

	public partial class PrintingSystemBase
	{
		public Document Document { get; } = new();

		public PageList Pages { get; private set; } = new(new List<Page>());

		internal void SetPages(IList<Page> pages)
		{
			for (int i = 0; i < pages.Count; i++) pages[i].Index = i;
			Pages = new PageList(pages);
		}
	}

	public class PrintingSystem : PrintingSystemBase
	{
	}

	public static class GraphicsUnitConverter
	{
		public static float Convert(float value, GraphicsUnit fromUnit, GraphicsUnit toUnit) => value * UnitsPerInch(toUnit) / UnitsPerInch(fromUnit);

		private static float UnitsPerInch(GraphicsUnit unit) => unit switch
		{
			GraphicsUnit.Document => 300f,
			GraphicsUnit.Inch => 1f,
			GraphicsUnit.Millimeter => 25.4f,
			GraphicsUnit.Point => 72f,
			_ => 96f,
		};
	}
}

namespace DevExpress.XtraPrinting.Native
{
	/// <summary>Walks bricks and the bricks inside them, depth first.</summary>
	public class NestedBrickIterator
	{
		public NestedBrickIterator(IEnumerable<Brick> bricks) => _stack.Push(bricks.GetEnumerator());

		public Brick CurrentBrick { get; private set; }

		public bool MoveNext()
		{
			while (_stack.Count > 0)
			{
				var enumerator = _stack.Peek();
				if (!enumerator.MoveNext())
				{
					_stack.Pop();
					continue;
				}

				CurrentBrick = enumerator.Current;
				_stack.Push(CurrentBrick.InnerBricks.GetEnumerator());
				return true;
			}

			CurrentBrick = null;
			return false;
		}

		private readonly Stack<IEnumerator<Brick>> _stack = new();
	}
}

namespace DevExpress.XtraPrinting.Drawing
{
	/// <summary>A text printed across each page.</summary>
	public class Watermark
	{
		public string Text { get; set; } = string.Empty;
		public DirectionMode TextDirection { get; set; }
		public Color ForeColor { get; set; } = Color.Gray;
		public int TextTransparency { get; set; }
		public bool ShowBehind { get; set; } = true;
		public DevExpress.Drawing.DXFont Font { get; set; }

		public void CopyFrom(Watermark watermark)
		{
			Text = watermark.Text;
			TextDirection = watermark.TextDirection;
			ForeColor = watermark.ForeColor;
			TextTransparency = watermark.TextTransparency;
			ShowBehind = watermark.ShowBehind;
			Font = watermark.Font;
		}
	}
}
