// Plain stand-in for DevExpress (not served here): the report controls that the reports place in their bands.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI;

public class XRLabel : XRControl
{
	public bool AutoWidth { get; set; }

	public EditOptions EditOptions { get; } = new();

	/// <summary>The text as lines.</summary>
	public string[] Lines
	{
		get => (Text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
		set => Text = string.Join(System.Environment.NewLine, value ?? new string[0]);
	}
}

public class EditOptions
{
	public bool Enabled { get; set; }
}

public class XRTableCell : XRLabel
{
	public double Weight { get; set; } = 1d;

	public XRTableRow Row => Parent as XRTableRow;
}

/// <summary>A table row; its cells share the row's width by their weights.</summary>
public class XRTableRow : XRControl
{
	public XRTableRow() => Cells = new XRTableCellCollection(Controls);

	public XRTableCellCollection Cells { get; }

	public double Weight { get; set; } = 1d;

	public XRTable Table => Parent as XRTable;
}

public class XRTable : XRControl, ISupportInitialize
{
	public XRTable() => Rows = new XRTableRowCollection(Controls);

	public XRTableRowCollection Rows { get; }

	public void BeginInit() { }

	public void EndInit() { }

	public void BeginInit(bool suspendLayout) { }

	public void EndInit(bool resumeLayout) { }
}

/// <summary>A typed view on the controls of a table or row.</summary>
public class XRTypedControlCollection<T> : IEnumerable<T> where T : XRControl
{
	internal XRTypedControlCollection(XRControlCollection controls) => _controls = controls;

	public int Count => _controls.OfType<T>().Count();

	public T this[int index] => _controls.OfType<T>().ElementAt(index);

	public void Add(T item) => _controls.Add(item);

	public void AddRange(IEnumerable<T> items)
	{
		foreach (var item in items) _controls.Add(item);
	}

	public bool Remove(T item) => _controls.Remove(item);

	public void RemoveAt(int index) => _controls.Remove(this[index]);

	public void Clear()
	{
		foreach (var item in this.ToList()) _controls.Remove(item);
	}

	public IEnumerator<T> GetEnumerator() => _controls.OfType<T>().GetEnumerator();

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

	private readonly XRControlCollection _controls;
}

public class XRTableRowCollection : XRTypedControlCollection<XRTableRow>
{
	internal XRTableRowCollection(XRControlCollection controls) : base(controls) { }
}

public class XRTableCellCollection : XRTypedControlCollection<XRTableCell>
{
	internal XRTableCellCollection(XRControlCollection controls) : base(controls) { }
}

/// <summary>An image held by a picture box.</summary>
public class ImageSource
{
	public ImageSource(Image image) => Image = image;

	public ImageSource(Image image, bool useImageResolution) => Image = image;

	public Image Image { get; }

	internal static ImageSource FromValue(object value) => value switch
	{
		ImageSource source => source,
		Image image => new ImageSource(image),
		byte[] { Length: > 0 } bytes => new ImageSource(Image.FromStream(new MemoryStream(bytes))),
		_ => null,
	};
}

public class XRPictureBox : XRControl
{
	public ImageSource ImageSource { get; set; }

	public Image Image
	{
		get => ImageSource?.Image;
		set => ImageSource = value == null ? null : new ImageSource(value);
	}

	public ImageSizeMode Sizing { get; set; }

	public ImageAlignment ImageAlignment { get; set; }
}

public class XRLine : XRControl
{
}

public class XRPageBreak : XRControl
{
}

public enum PageInfo { None, Number, NumberOfTotal, DateTime, UserName, PageCount }

/// <summary>Prints the page number (as {0}) and the page count (as {1}) with its format.</summary>
public class XRPageInfo : XRControl
{
	public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;

}

/// <summary>A bar code; it prints the text it encodes.</summary>
public class XRBarCode : XRControl
{
	public BarCodeGeneratorBase Symbology { get; set; } = new Code128Generator();

	public bool ShowText { get; set; } = true;

	public bool AutoModule { get; set; }

	public TextAlignment Alignment { get; set; }
}

/// <summary>Prints another report in place of this control.</summary>
public class XRSubreport : XRControl
{
	public XtraReport ReportSource { get; set; }

}

/// <summary>Prints a Windows Forms control: its picture, and the text it shows.</summary>
public class WinControlContainer : XRControl
{
	public Control WinControl { get; set; }

	public WinControlDrawMethod DrawMethod { get; set; }

}

public enum WinControlDrawMethod { UseWMPaint, UseWMPrint, UseWMPaintRecursive, UseWMPrintRecursive, Manual }

/// <summary>Prints a component such as a chart: its picture when it is a control.</summary>
public class PrintableComponentContainer : XRControl
{
	public object PrintableComponent { get; set; }
}
