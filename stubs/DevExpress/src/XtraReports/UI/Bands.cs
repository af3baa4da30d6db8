// Plain stand-in for DevExpress (not served here): the bands of a report, printed in order, the detail band
// once for each data row.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraReports.UI;

public enum BandKind { TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin, SubBand }

public enum PrintOnPages { AllPages, NotWithReportHeader, NotWithReportFooter, NotWithReportHeaderAndReportFooter }

/// <summary>A horizontal strip of a report; its sub-bands print after it.</summary>
public abstract class Band : XRControl
{
	protected Band()
	{
		SubBands = new SubBandCollection(this);
		HeightF = 100f;
	}

	public abstract BandKind BandKind { get; }

	public SubBandCollection SubBands { get; }

	public bool RepeatEveryPage { get; set; }

	public bool KeepTogetherWithDetailReports { get; set; }

	protected internal override IEnumerable<XRControl> ChildControls => base.ChildControls.Concat(SubBands);
}

public class SubBand : Band
{
	public override BandKind BandKind => BandKind.SubBand;
}

public class SubBandCollection : Collection<SubBand>
{
	internal SubBandCollection(Band owner) => _owner = owner;

	public void AddRange(IEnumerable<SubBand> bands)
	{
		foreach (var band in bands) Add(band);
	}

	protected override void InsertItem(int index, SubBand item)
	{
		item.Parent = _owner;
		base.InsertItem(index, item);
	}

	private readonly Band _owner;
}

public class DetailBand : Band
{
	public override BandKind BandKind => BandKind.Detail;

	/// <summary>A collapsed detail band is left out of the document.</summary>
	public bool Expanded
	{
		get => Visible;
		set => Visible = value;
	}
}

public class TopMarginBand : Band
{
	public override BandKind BandKind => BandKind.TopMargin;
}

public class BottomMarginBand : Band
{
	public override BandKind BandKind => BandKind.BottomMargin;
}

public class ReportHeaderBand : Band
{
	public override BandKind BandKind => BandKind.ReportHeader;
}

public class ReportFooterBand : Band
{
	public override BandKind BandKind => BandKind.ReportFooter;

}

/// <summary>A band printed on each page.</summary>
public abstract class PageBand : Band
{
	public PrintOnPages PrintOn { get; set; }
}

public class PageHeaderBand : PageBand
{
	public override BandKind BandKind => BandKind.PageHeader;
}

public class PageFooterBand : PageBand
{
	public override BandKind BandKind => BandKind.PageFooter;
}

public class GroupHeaderBand : Band
{
	public override BandKind BandKind => BandKind.GroupHeader;

	public int Level { get; set; }
}

public class GroupFooterBand : Band
{
	public override BandKind BandKind => BandKind.GroupFooter;

	public int Level { get; set; }
}

/// <summary>The bands of a report; adding one makes the report its parent.</summary>
public class BandCollection : Collection<Band>
{
	internal BandCollection(XtraReportBase owner) => _owner = owner;

	public void AddRange(IEnumerable<Band> bands)
	{
		foreach (var band in bands) Add(band);
	}

	public Band this[BandKind kind] => this.FirstOrDefault(band => band.BandKind == kind);

	protected override void InsertItem(int index, Band item)
	{
		item.Parent = _owner;
		base.InsertItem(index, item);
	}

	private readonly XtraReportBase _owner;
}

/// <summary>A report part with its own bands and data rows.</summary>
public abstract class XtraReportBase : Band
{
	protected XtraReportBase() => Bands = new BandCollection(this);

	public BandCollection Bands { get; }

	public object DataSource { get; set; }

	public string DataMember { get; set; } = string.Empty;

	protected internal override IEnumerable<XRControl> ChildControls => Bands.Concat(base.ChildControls);
}

/// <summary>Bands printed once for each row of its own data source (or of the parent row's DataMember).</summary>
public class DetailReportBand : XtraReportBase
{
	public override BandKind BandKind => BandKind.DetailReport;

	public int Level { get; set; }
}
