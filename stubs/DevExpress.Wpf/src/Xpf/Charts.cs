// Plain stand-in for DevExpress (WPF charts): the chart, diagram, axes and series the views declare, holding their settings.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Charts;

public enum ScaleType
{
    Auto,
    Qualitative,
    Numerical,
    DateTime,
}

[ContentProperty(nameof(Diagram))]
public class ChartControl : Control
{
    public Diagram? Diagram { get; set; }
}

public class Diagram : Control
{
}

[ContentProperty(nameof(Series))]
public class XYDiagram2D : Diagram
{
    public AxisX2D? AxisX { get; set; }

    public AxisY2D? AxisY { get; set; }

    public ObservableCollection<Series> Series { get; } = new();
}

public class Axis2D : FrameworkContentElement
{
    public Range? WholeRange { get; set; }
}

public class AxisX2D : Axis2D
{
}

public class AxisY2D : Axis2D
{
}

public class Range : FrameworkContentElement
{
    public static readonly DependencyProperty MinValueProperty =
        DependencyProperty.Register(nameof(MinValue), typeof(object), typeof(Range), new PropertyMetadata(null));

    public static readonly DependencyProperty MaxValueProperty =
        DependencyProperty.Register(nameof(MaxValue), typeof(object), typeof(Range), new PropertyMetadata(null));

    public object? MinValue
    {
        get => GetValue(MinValueProperty);
        set => SetValue(MinValueProperty, value);
    }

    public object? MaxValue
    {
        get => GetValue(MaxValueProperty);
        set => SetValue(MaxValueProperty, value);
    }
}

[ContentProperty(nameof(Points))]
public class Series : FrameworkContentElement
{
    public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register(nameof(DataSource), typeof(object), typeof(Series), new PropertyMetadata(null));

    public object? DataSource
    {
        get => GetValue(DataSourceProperty);
        set => SetValue(DataSourceProperty, value);
    }

    public ScaleType ArgumentScaleType { get; set; }

    public string? ArgumentDataMember { get; set; }

    public string? ValueDataMember { get; set; }

    /// <summary>
    /// Visible is a plain property here, so a binding on it fails in XAML; DevExpress makes it a
    /// dependency property.
    /// </summary>
    public bool Visible { get; set; } = true;

    public ObservableCollection<SeriesPoint> Points { get; } = new();
}

public class LineSeries2D : Series
{
}

public class PointSeries2D : Series
{
}

public class RangeAreaSeries2D : Series
{
    public string? Value2DataMember { get; set; }
}

public class SeriesPoint : FrameworkContentElement
{
    public string? Argument { get; set; }

    public double Value { get; set; }
}
