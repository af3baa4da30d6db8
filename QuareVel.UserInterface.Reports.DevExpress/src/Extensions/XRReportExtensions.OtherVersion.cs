/*
 * Extension methods that size, place and append content to DevExpress reports. AlignRight and
 * AddControlToDetailBand compute positions, using GetPageWidth and GetLastLocationWithFullWidth
 * respectively. AppendSubReport first shares the host report's parameter set with the subreport,
 * then lets CreateAndAppendSubBand wrap the subreport in a sub band inside a band chosen by
 * position. Repeated calls add to the same band, so subreports stack in call order.
 */
using System;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Reports.DevExpress.Extensions
{
    public static class XRReportExtensions
    {
        /// <summary>
        /// Returns the report's page width, taking margins into account
        /// </summary>
        public static int GetPageWidth([NotNull] this XtraReport xtraReport)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }

            // Null margins count as 0, and one more unit is subtracted; e.g. PageWidth 850 with
            // margins 100 and 100 gives 649.
            return xtraReport.PageWidth - (xtraReport.Margins?.Left ?? 0) - (xtraReport.Margins?.Right ?? 0) - 1;
        }

        /// <summary>
        /// Align the xrControl to the right end of the page
        /// </summary>
        public static void AlignRight([NotNull] this XtraReport xtraReport, [NotNull] XRControl xrControl)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }
            if (xrControl == null)
            {
                throw new ArgumentNullException(nameof(xrControl));
            }

            // The control's right edge ends 5 units before the usable width; e.g. width 649 and
            // control width 200 give X 444. The Y position is kept.
            var posX = xtraReport.GetPageWidth() - xrControl.Width - 5;
            xrControl.Location = new System.Drawing.Point(posX, xrControl.Location.Y);
        }

        /// <summary>
        /// Appends a subreport to the report, and passes the report's parameter set on to the subreport if the subreport has none.
        /// </summary>
        public static int AppendSubReport([NotNull] this XtraReport report, [NotNull] XtraReport subReport, [NotNull] ReportParameterSet reportParameterSet,
            ReportContentPosition reportContentPosition, int detailReportBandLevel = -1, bool appendPageBreak = false)
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }
            if (subReport == null)
            {
                throw new ArgumentNullException(nameof(subReport));
            }

            var reportAware = report as IAcceptReportParameterSet;
            var subReportAware = subReport as IAcceptReportParameterSet;
            // The set is handed down only when both reports implement the interface and the
            // subreport has none yet, so an existing subreport set is never overwritten.
            if (reportAware != null && subReportAware != null && subReportAware.ReportParameterSet == null)
            {
                subReportAware.ReportParameterSet = reportAware.ReportParameterSet;
            }

            var detailReportBandLevelInCurrentCall = detailReportBandLevel;
            // A position not listed in the switch adds nothing to the report.
            switch (reportContentPosition)
            {
                case ReportContentPosition.ReportHeader:
                    CreateAndAppendSubBand<ReportHeaderBand>(report, subReport, null, appendPageBreak);
                    break;
                case ReportContentPosition.PageHeader:
                    // Page header and footer bands are told to skip pages that carry the report
                    // header or footer.
                    CreateAndAppendSubBand<PageHeaderBand>(report, subReport, PrintOnPages.NotWithReportHeader, appendPageBreak);
                    break;
                case ReportContentPosition.PageFooter:
                    CreateAndAppendSubBand<PageFooterBand>(report, subReport, PrintOnPages.NotWithReportFooter, appendPageBreak);
                    break;
                case ReportContentPosition.ReportFooter:
                    CreateAndAppendSubBand<ReportFooterBand>(report, subReport, null, appendPageBreak);
                    break;
                case ReportContentPosition.Detail:
                    CreateAndAppendSubBand<DetailBand>(report, subReport, null, appendPageBreak);
                    break;
            }

            return detailReportBandLevelInCurrentCall;
        }

        /// <summary>
        /// Add a control to the last Detail Band of the last nested Detail Report
        /// </summary>
        public static void AddControlToDetailBand(this XtraReport subReport, XRControl control)
        {
            if (subReport == null || subReport.Controls == null)
            {
                return;
            }

            // Scans every visible control in the whole report, not just the target band, to find
            // the lowest bottom edge.
            GetLastLocationWithFullWidth(subReport, out var maxLocationY, out var minLocationX, out _);

            // Places the control 10 units below that edge; e.g. a lowest control at Y 40 with
            // height 25 puts the new one at Y 75.
            control.Location = new System.Drawing.Point((int) minLocationX, (int) maxLocationY + 10);

            var lastDetailReportBand = subReport.Bands.OfType<DetailReportBand>().LastOrDefault();
            // When any DetailReportBand exists, only its last DetailBand is used; if it has none,
            // the control is positioned but added nowhere, and top-level detail bands are not
            // tried.
            if (lastDetailReportBand != null)
            {
                if (lastDetailReportBand.Bands.OfType<DetailBand>().LastOrDefault() is { } lastDetailBand)
                {
                    lastDetailBand.Controls.Add(control);
                }
            }
            else if (subReport.Bands.OfType<DetailBand>().LastOrDefault() is { } lastDetailBand)
            {
                lastDetailBand.Controls.Add(control);
            }
        }

        private static void GetLastLocationWithFullWidth(XtraReport report, out float maxLocationY, out float minLocationX, out float maxWidth)
        {
            minLocationX = 0;
            maxLocationY = 0;
            maxWidth = 0;

            if (report == null)
            {
                return;
            }

            // AllControls walks nested controls as well, so controls inside any band count.
            foreach (var control in report.AllControls<XRControl>())
            {
                if (control is { Visible: true })
                {
                    // The search starts from 0, so the resulting X is never greater than 0.
                    minLocationX = Math.Min(minLocationX, control.LocationF.X);
                    // The bottom edge is Y plus height; e.g. Y 40 and height 25 give 65.
                    maxLocationY = Math.Max(maxLocationY, control.LocationF.Y + control.SizeF.Height);
                    maxWidth = Math.Max(maxWidth, control.SizeF.Width);
                }
            }
        }

        private static void CreateAndAppendSubBand<T>([NotNull] XtraReport report, [NotNull] XtraReport subReport, PrintOnPages? printOnPages = null, bool appendPageBreak = false) where T : Band, new()
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }
            if (subReport == null)
            {
                throw new ArgumentNullException(nameof(subReport));
            }

            // Each subreport gets its own small sub band; its height is a starting size for the
            // subreport.
            var subBand = new SubBand
            {
                Height = 10
            };
            subBand.Controls?.Add(new XRSubreport { ReportSource = subReport });

            if (appendPageBreak)
            {
                // The page break is added after the subreport, so the next content begins on a new
                // page.
                subBand.Controls?.Add(new XRPageBreak());
            }

            // Reuses the first band of type T if the report has one, so later calls for the same
            // position land in that band.
            var band = report?.Bands.FirstOrDefault(rb => rb is T);
            if (band == null)
            {
                band = new T();
                // PrintOn is only set on page bands; other band types ignore the value.
                if (printOnPages != null && band is PageBand pageBand)
                {
                    pageBand.PrintOn = printOnPages.Value;
                }
                report?.Bands.Add(band);
            }
            // Sub bands are appended in call order, so subreports appear one after another inside
            // the band.
            band?.SubBands?.Add(subBand);
        }
    }
}
