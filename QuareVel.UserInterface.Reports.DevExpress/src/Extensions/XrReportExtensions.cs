/*
 * Extension methods that measure an XtraReport's printable width, right-align controls, and attach
 * subreports to its bands. Both append methods may first set the subreport's parameter set, then
 * choose a band type from the content position and pass the work to CreateAndAppendSubBand. That
 * method wraps the subreport in an XRSubreport inside a new SubBand, placed on the first existing
 * band of that type or on a new one. AddControlToDetailBand uses GetLastLocationWithFullWidth to
 * stack a control below the lowest visible control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.Reports.DevExpress.Extensions
{
    public static class XrReportExtensions
    {
        /// <summary>
        /// Returns the page width minus the left and right margins (a missing Margins counts as 0)
        /// minus one more unit, truncated to int; for example 850 - 100 - 100 - 1 gives 649.
        /// </summary>
        public static int GetPageWidth(this XtraReport xtraReport)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }

            var width = xtraReport.PageWidth - (xtraReport.Margins?.Left ?? 0) - (xtraReport.Margins?.Right ?? 0) - 1.0f;

            return (int)width;
        }


        public static void AlignRight(this XtraReport xtraReport, XRControl xrControl)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }

            if (xrControl == null)
            {
                throw new ArgumentNullException(nameof(xrControl));
            }

            // Leaves a 5-unit gap at the right edge; with a printable width of 649 and a control
            // 200 wide, x is 444, and the control keeps its Y.
            var x = xtraReport.GetPageWidth() - xrControl.Width - 5;

            xrControl.Location = new Point(x, xrControl.Location.Y);
        }


        public static int AppendSubReport(this XtraReport report, XtraReport subReport, ReportParameterSet reportParameterSet, ReportContentPosition reportContentPosition, int detailReportBandLevel = -1, bool appendPageBreak = false)
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            if (subReport == null)
            {
                throw new ArgumentNullException(nameof(subReport));
            }

            // The subreport takes the parent's parameter set only when both implement
            // IAcceptReportParameterSet and the subreport has none yet, so a set it already has is
            // not overwritten here.
            if (report is IAcceptReportParameterSet reportAcceptReportParameterSet && subReport is IAcceptReportParameterSet subReportAcceptReportParameterSet &&
                subReportAcceptReportParameterSet.ReportParameterSet == null)
            {
                subReportAcceptReportParameterSet.ReportParameterSet = reportAcceptReportParameterSet.ReportParameterSet;
            }

            // The band level passed in is returned as is; no case below changes it.
            var currentDetailReportBandLevel = detailReportBandLevel;

            // A position outside the five handled values appends nothing and raises no error.
            switch (reportContentPosition)
            {
                case ReportContentPosition.ReportHeader:
                    report.CreateAndAppendSubBand<ReportHeaderBand>(subReport, appendPageBreak: appendPageBreak);
                    break;

                case ReportContentPosition.PageHeader:
                    // A page header or footer band created here skips the pages that carry the
                    // report header or footer; if such a band already exists, this setting is not
                    // applied.
                    report.CreateAndAppendSubBand<PageHeaderBand>(subReport, PrintOnPages.NotWithReportHeader, appendPageBreak);
                    break;

                case ReportContentPosition.PageFooter:
                    report.CreateAndAppendSubBand<PageFooterBand>(subReport, PrintOnPages.NotWithReportFooter, appendPageBreak);
                    break;

                case ReportContentPosition.ReportFooter:
                    report.CreateAndAppendSubBand<ReportFooterBand>(subReport, appendPageBreak: appendPageBreak);
                    break;

                case ReportContentPosition.Detail:
                    report.CreateAndAppendSubBand<DetailBand>(subReport, appendPageBreak: appendPageBreak);
                    break;
            }

            return currentDetailReportBandLevel;
        }


        public static int AppendSubReportAssignParameterSet(this XtraReport report, XtraReport subReport, ReportParameterSet reportParameterSet, ReportContentPosition reportContentPosition = ReportContentPosition.Detail, int detailReportBandLevel = -1, bool appendPageBreak = false)
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            if (subReport == null)
            {
                throw new ArgumentNullException(nameof(subReport));
            }

            // Unlike AppendSubReport, this always assigns the given set, replacing any set the
            // subreport already had, even with null.
            if (subReport is IAcceptReportParameterSet subReportAcceptReportParameterSet)
            {
                subReportAcceptReportParameterSet.ReportParameterSet = reportParameterSet;
            }

            var currentDetailReportBandLevel = detailReportBandLevel;

            switch (reportContentPosition)
            {
                case ReportContentPosition.ReportHeader:
                    report.CreateAndAppendSubBand<ReportHeaderBand>(subReport, appendPageBreak: appendPageBreak);
                    break;

                case ReportContentPosition.PageHeader:
                    report.CreateAndAppendSubBand<PageHeaderBand>(subReport, PrintOnPages.NotWithReportHeader, appendPageBreak);
                    break;

                case ReportContentPosition.PageFooter:
                    report.CreateAndAppendSubBand<PageFooterBand>(subReport, PrintOnPages.NotWithReportFooter, appendPageBreak);
                    break;

                case ReportContentPosition.ReportFooter:
                    report.CreateAndAppendSubBand<ReportFooterBand>(subReport, appendPageBreak: appendPageBreak);
                    break;

                case ReportContentPosition.Detail:
                    report.CreateAndAppendSubBand<DetailBand>(subReport, appendPageBreak: appendPageBreak);
                    break;
            }

            return currentDetailReportBandLevel;
        }


        public static void AddControlToDetailBand(this XtraReport subReport, XRControl control)
        {
            if (subReport.Controls == null)
            {
                return;
            }

            // Only the lowest bottom edge and the leftmost X are used; the control goes 10 units
            // below that edge, so with a lowest control at Y 40 and height 20 it lands at Y 70.
            GetLastLocationWithFullWidth(subReport, out var maxY, out var minX, out _);

            if (control != null)
            {
                control.Location = new Point((int)minX, (int)maxY + 10);
            }

            // The last DetailReportBand takes precedence and only its own last DetailBand is
            // tried; the report's top-level DetailBand is used only when no DetailReportBand
            // exists. If no DetailBand is found, the control is positioned but not added anywhere.
            var lastDetailReportBand = subReport.Bands?.OfType<DetailReportBand>().LastOrDefault();

            if (lastDetailReportBand != null)
            {
                var lastDetailBand = lastDetailReportBand.Bands?.OfType<DetailBand>().LastOrDefault();

                if (lastDetailBand != null)
                {
                    lastDetailBand.Controls?.Add(control);
                }
            }
            else
            {
                var lastDetailBand = subReport.Bands?.OfType<DetailBand>().LastOrDefault();

                if (lastDetailBand != null)
                {
                    lastDetailBand.Controls?.Add(control);
                }
            }
        }


        /// <summary>
        /// Scans every visible control in the report: maxLocationY becomes the greatest bottom edge
        /// (Y plus height) and maxWidth the greatest width. All three start at 0, so minLocationX
        /// stays 0 unless a control lies left of 0, and a null report gives all zeros.
        /// </summary>
        private static void GetLastLocationWithFullWidth(XtraReport report, out float maxLocationY, out float minLocationX, out float maxWidth)
        {
            minLocationX = 0.0f;
            maxLocationY = 0.0f;
            maxWidth = 0.0f;

            if (report == null)
            {
                return;
            }

            var allControls = report.AllControls<XRControl>();

            allControls ??= new List<XRControl>();

            foreach (var control in allControls)
            {
                if ((control != null) && control.Visible)
                {
                    minLocationX = Math.Min(minLocationX, control.LocationF.X);
                    maxLocationY = Math.Max(maxLocationY, (control.LocationF.Y + control.SizeF.Height));
                    maxWidth = Math.Max(maxWidth, control.SizeF.Width);
                }
            }
        }


        private static void CreateAndAppendSubBand<T>(this XtraReport report, XtraReport subReport, PrintOnPages? printOnPages = null, bool appendPageBreak = false) where T : Band, new()
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            if (subReport == null)
            {
                throw new ArgumentNullException(nameof(subReport));
            }

            // Each subreport gets its own 10-unit SubBand holding an XRSubreport, followed by a
            // page break if requested, so repeated calls stack subreports in call order.
            var subBand = new SubBand { Height = 10 };

            var controlCollection = subBand.Controls;

            controlCollection?.Add(new XRSubreport { ReportSource = subReport });

            if (appendPageBreak)
            {
                subBand.Controls?.Add(new XRPageBreak());
            }

            // Reuses the first band of type T, so every subreport for the same position shares one
            // band; a new band is created and added only when none exists.
            var band = report.Bands?.FirstOrDefault(rb => rb is T);

            if (band == null)
            {
                band = new T();

                // PrintOn is set only on a newly created page band; for other band types the value
                // is not used.
                if (printOnPages != null)
                {
                    if (band is PageBand pageBand)
                    {
                        pageBand.PrintOn = printOnPages.Value;
                    }
                }

                report.Bands?.Add(band);
            }

            band.SubBands?.Add(subBand);
        }
    }
}
