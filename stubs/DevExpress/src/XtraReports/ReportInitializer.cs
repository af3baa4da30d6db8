// Plain stand-in for DevExpress (not served here): hands a report the named parts of its layout.
using System;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports;

/// <summary>
/// Gives a report the controls its layout file names. The layout files themselves are not part of this
/// stand-in: each control asked for is made new with its name; bands join the report, other controls the
/// report's first detail band, in the order they are asked for.
/// </summary>
public class ReportInitializer
{
	public ReportInitializer(XtraReport report, string layoutResourceName)
	{
		_report = report ?? throw new ArgumentNullException(nameof(report));
		LayoutResourceName = layoutResourceName;
	}

	public string LayoutResourceName { get; }

	public T GetControl<T>(string name) where T : XRControl, new()
	{
		var control = new T { Name = name };
		if (control is Band band)
		{
			_report.Bands.Add(band);
		}
		else
		{
			var detail = _report.Bands.OfType<DetailBand>().FirstOrDefault();
			if (detail == null)
			{
				detail = new DetailBand { Name = "Detail" };
				_report.Bands.Add(detail);
			}

			control.TopF = detail.Controls.Count == 0 ? 0 : detail.Controls.Max(other => other.BottomF);
			control.SizeF = new System.Drawing.SizeF(_report.PageWidth - _report.Margins.Left - _report.Margins.Right, 25f);
			detail.Controls.Add(control);
			detail.HeightF = Math.Max(detail.HeightF, control.BottomF);
		}

		return control;
	}

	public T GetDataSource<T>(string name) where T : class, new()
	{
		var dataSource = new T();
		typeof(T).GetProperty("Name")?.SetValue(dataSource, name);
		return dataSource;
	}

	private readonly XtraReport _report;
}
