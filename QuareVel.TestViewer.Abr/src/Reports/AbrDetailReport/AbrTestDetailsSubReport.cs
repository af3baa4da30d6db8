/*
 * Builds its layout in code: a group header band with the caption row and a detail band with one
 * value row whose cells read the data rows through expression bindings. Before printing, it reads
 * the test detail id, the test information and the UI traces from the report parameter set. It
 * sets its data source from the provider service only for an ABR test that is neither quick ABR
 * nor ECochG. Dispose unhooks the print handler that the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
    /// <summary>
    /// Prints one row per shown trace of a standard ABR or eABR test: its level and masking, the
    /// latencies of waves I, III and V and the interpeak latencies between them. Quick ABR and
    /// ECochG tests get the short table instead.
    /// </summary>
    public abstract class AbrTestDetailsSubReport : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Order matters: the n-th field fills the n-th value cell under the n-th caption, so I-III
        /// sits over Jewett3ToJewett1Value, III-V over Jewett5ToJewett3Value and I-V over
        /// Jewett5ToJewett1Value; both rows have eight cells.
        /// </summary>
        private static readonly string[] RowFields =
        {
            nameof(AbrDetailsUiData.DbValue), nameof(AbrDetailsUiData.MaskValue),
            nameof(AbrDetailsUiData.Jewett1Value), nameof(AbrDetailsUiData.Jewett3Value), nameof(AbrDetailsUiData.Jewett5Value),
            nameof(AbrDetailsUiData.Jewett3ToJewett1Value), nameof(AbrDetailsUiData.Jewett5ToJewett3Value), nameof(AbrDetailsUiData.Jewett5ToJewett1Value)
        };

        private readonly AbrDetailDataProviderService _abrDetailDataProviderService;

        protected AbrTestDetailsSubReport([NotNull] AbrDetailDataProviderService abrDetailDataProviderService)
        {
            _abrDetailDataProviderService = abrDetailDataProviderService ?? throw new ArgumentNullException(nameof(abrDetailDataProviderService));

            // The level and masking captions come from the resources, the wave columns carry the
            // marker names.
            var resources = new ComponentResourceManager(typeof(AbrTestDetailsSubReport));
            // The names must be set before ApplyResources, which looks up keys such as
            // "levelHeader.Text" by that name.
            var levelHeader = new XRTableCell { Name = "levelHeader" };
            var maskHeader = new XRTableCell { Name = "maskHeader" };
            resources.ApplyResources(levelHeader, levelHeader.Name);
            resources.ApplyResources(maskHeader, maskHeader.Name);
            var headerRow = new XRTableRow();
            headerRow.Cells.AddRange(new[]
            {
                levelHeader, maskHeader,
                new XRTableCell { Text = JewettMarkerName.MarkerI }, new XRTableCell { Text = JewettMarkerName.MarkerIII }, new XRTableCell { Text = JewettMarkerName.MarkerV },
                new XRTableCell { Text = JewettMarkerName.MarkerI + "-" + JewettMarkerName.MarkerIII },
                new XRTableCell { Text = JewettMarkerName.MarkerIII + "-" + JewettMarkerName.MarkerV },
                new XRTableCell { Text = JewettMarkerName.MarkerI + "-" + JewettMarkerName.MarkerV }
            });

            var valueRow = new XRTableRow();
            foreach (var field in RowFields)
            {
                var cell = new XRTableCell();
                // The expression "[" + field + "]", for example "[DbValue]", takes the cell's Text
                // from that property of the current data row.
                cell.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[" + field + "]"));
                valueRow.Cells.Add(cell);
            }

            // Captions and values are separate tables: the group header prints the captions, and
            // the detail band prints the value row once for each data row.
            var headerTable = new XRTable { WidthF = 650F, HeightF = 20F };
            headerTable.Rows.Add(headerRow);
            var valueTable = new XRTable { WidthF = 650F, HeightF = 20F };
            valueTable.Rows.Add(valueRow);
            Bands.Add(new GroupHeaderBand { HeightF = 20F, Controls = { headerTable } });
            Bands.Add(new DetailBand { HeightF = 20F, Controls = { valueTable } });
            BeforePrint += OnBeforePrint;
        }

        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// The checks run in order: test detail id, then test information, then test type and
        /// traces.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // As in the short table: without a test id nothing is bound, and a missing test
            // detail is the caller's error.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testDetailId) || !(testDetailId is Guid))
            {
                // Returns without setting a data source; a missing id or one that is not a Guid is
                // not an error.
                return;
            }

            if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testDetailInformation) ||
                !(testDetailInformation is ITestInformation))
            {
                // This is thrown both when the information is missing and when it is not an
                // ITestInformation.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // The type pattern also binds abrTestInformation; other test types, quick ABR, ECochG
            // and a missing traces dictionary all return here without binding.
            if (!(testDetailInformation is AbrQuickTestInformation abrTestInformation) || abrTestInformation.IsQuickAbr() || abrTestInformation.IsECochG() ||
                !ReportParameterSet.TryGetComplexValue<Dictionary<int, UiAbrTrace>>(LocalSignatures.UiAbrTracesReportParameter, out var uiAbrTraces))
            {
                return;
            }

            // The provider turns the test and its traces into the rows that the bound cells read.
            DataSource = _abrDetailDataProviderService.Get(abrTestInformation, uiAbrTraces, true, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking the handler added in the constructor means a disposed report no longer
                // runs OnBeforePrint.
                BeforePrint -= OnBeforePrint;
            }

            base.Dispose(disposing);
        }
    }
}
