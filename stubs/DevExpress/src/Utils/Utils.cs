// Plain stand-in for DevExpress (not served here): the shared utility types that the controls and reports use.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils;

public enum DefaultBoolean { True, False, Default }

public enum HorzAlignment { Default, Near, Center, Far }

public enum VertAlignment { Default, Top, Center, Bottom }

public enum FormatType { None, Numeric, DateTime, Custom }

public enum Locations { Default, Left, Top, Right, Bottom }

/// <summary>A point with float coordinates, as the report controls place themselves.</summary>
public struct PointFloat
{
	public PointFloat(float x, float y)
	{
		X = x;
		Y = y;
	}

	public float X { get; set; }
	public float Y { get; set; }

	public static implicit operator PointF(PointFloat point) => new(point.X, point.Y);
}

public class FormatInfo
{
	public FormatType FormatType { get; set; }
	public string FormatString { get; set; } = string.Empty;

	/// <summary>The value as text: a format string with placeholders ("{0:0.0} nV") is used as it is, a bare one ("N1") as the value's format.</summary>
	public string Format(object value)
	{
		if (value == null) return string.Empty;
		if (string.IsNullOrEmpty(FormatString)) return value.ToString();
		return string.Format(FormatString.Contains("{0") ? FormatString : "{0:" + FormatString + "}", value);
	}
}

public class TextOptions
{
	public HorzAlignment HAlignment { get; set; }
	public VertAlignment VAlignment { get; set; }
	public WordWrap WordWrap { get; set; }
}

public enum WordWrap { Default, NoWrap, Wrap }

public class AppearanceOptions
{
	public bool UseBackColor { get; set; }
	public bool UseForeColor { get; set; }
	public bool UseFont { get; set; }
	public bool UseTextOptions { get; set; }
	public bool UseBorderColor { get; set; }
}

/// <summary>The colours, font and text placement of a control part.</summary>
public class AppearanceObject
{
	public Color BackColor { get; set; }
	public Color BackColor2 { get; set; }
	public Color ForeColor { get; set; }
	public Color BorderColor { get; set; }
	public Font Font { get; set; }
	public Image Image { get; set; }
	public ContentAlignment ImageAlign { get; set; }
	public TextOptions TextOptions { get; } = new();
	public AppearanceOptions Options { get; } = new();
}

/// <summary>A list of images that editors and grid cells show by index.</summary>
public class ImageCollection : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize
{
	public ImageCollection() { }

	public ImageCollection(System.ComponentModel.IContainer container) => container?.Add(this);

	public ImageList.ImageCollection Images => _imageList.Images;

	public Size ImageSize
	{
		get => _imageList.ImageSize;
		set => _imageList.ImageSize = value;
	}

	public void AddImage(Image image) => _imageList.Images.Add(image);

	public void BeginInit() { }

	public void EndInit() { }

	private readonly ImageList _imageList = new() { ColorDepth = ColorDepth.Depth32Bit };
}
