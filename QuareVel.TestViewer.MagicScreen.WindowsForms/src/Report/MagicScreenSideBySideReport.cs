/*
 * Builds one column of a side-by-side report for a Magic screen test, in code. A detail band holds
 * the header label and a result grid placed through a WinControlContainer. The grid's frequency
 * columns show each single result as a pass, refer or skipped image. When printing starts, the
 * BeforePrint handler reads the test from ReportParameterSet. It then applies the header box
 * through the required layout service and fills the grid with MagicScreenResultRowHelper.
 */
using System;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.MagicScreen.WindowsForms.Report
{
    /// <summary>
    /// One column of the side-by-side report: the header box and the result grid of a screening
    /// test, with the frequency units on a second line to keep the narrow columns readable.
    /// </summary>
    public abstract class MagicScreenSideBySideReport : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Required, unlike in the ETF report: the constructor throws on null, so every instance
        /// prints a header box.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private readonly XRLabel _headerLabel = new XRLabel { Name = "headerLabel", HeightF = 25F, WidthF = 325F };
        private readonly GridControl _gridTestResults = new GridControl { Name = "gridTestResults", Width = 325, Height = 200 };
        private readonly GridView _testResultGridView = new GridView();

        protected MagicScreenSideBySideReport(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
        {
            _sideBySideReportLayoutService = sideBySideReportLayoutService ?? throw new ArgumentNullException(nameof(sideBySideReportLayoutService));

            // The order of the images sets their indexes. ValidResponse shows image 0 (pass),
            // InvalidResponse image 1 (refer) and None image 2 (skipped). Reordering the AddImage
            // calls would swap the icons.
            var images = new ImageCollection();
            images.AddImage(AppResources.TestResultPass);
            images.AddImage(AppResources.TestResultRefer);
            images.AddImage(AppResources.TestResultSkipped);
            var testResultImage = new RepositoryItemImageComboBox { SmallImages = images, ReadOnly = true };
            testResultImage.Items.Add(new ImageComboBoxItem(MagicSingleTestResult.ValidResponse, 0));
            testResultImage.Items.Add(new ImageComboBoxItem(MagicSingleTestResult.InvalidResponse, 1));
            testResultImage.Items.Add(new ImageComboBoxItem(MagicSingleTestResult.None, 2));

            // Column 0 is the level, columns 1 to 8 take the tested frequencies in order.
            _gridTestResults.MainView = _testResultGridView;
            // The editor is registered with the grid before the frequency columns use it.
            _gridTestResults.RepositoryItems.Add(testResultImage);
            _testResultGridView.GridControl = _gridTestResults;
            _testResultGridView.Columns.Add(new GridColumn { Name = "level", Visible = true });
            // Gives columnFrequency1 to columnFrequency8, each shown through the image editor.
            for (int i = 1; i <= 8; i++)
            {
                _testResultGridView.Columns.Add(new GridColumn { Name = "columnFrequency" + i, ColumnEdit = testResultImage, Visible = true });
            }

            // The grid starts 30 below the band top, under the 25-high header label. With the
            // 200-high grid, that leaves 5 of the 235-high band below it.
            var gridContainer = new WinControlContainer { Name = "gridContainer", WinControl = _gridTestResults, TopF = 30F, WidthF = 325F, HeightF = 200F };
            Bands.Add(new DetailBand { HeightF = 235F, KeepTogether = true, Controls = { _headerLabel, gridContainer } });
            BeforePrint += OnBeforePrint;
        }

        public ReportParameterSet ReportParameterSet { get; set; }

        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // As in the detail report: without a test id or the stored test nothing is filled, and a
            // missing test detail is the caller's error.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object testDetailId) || !(testDetailId is Guid) ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object audiologyTestInformation) || !(audiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }

            if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object testDetailInformation) || !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // A test of another type is skipped quietly rather than raising an error.
            if (!(testDetailInformation is MagicScreenTestInformation magicScreenTestInformation))
            {
                return;
            }

            // The cast holds, because the first check returned unless the value was an
            // AudiologyTestInformation.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(_headerLabel, (AudiologyTestInformation)audiologyTestInformation, magicScreenTestInformation);
            MagicScreenResultRowHelper.PopulateResultGrid(_testResultGridView, _gridTestResults, magicScreenTestInformation, true);
        }

        /// <summary>
        /// Also disposes the grid control that the container shows, after unhooking the print
        /// handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                _gridTestResults.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
