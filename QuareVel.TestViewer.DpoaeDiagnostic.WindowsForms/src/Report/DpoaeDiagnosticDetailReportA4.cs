/*
 * Builds the A4 detail report for a DPOAE diagnostic test. The constructor only builds the layout
 * and a DP-gram viewer; all data work happens in the BeforePrint handler. That handler reads the
 * test information from ReportParameterSet and fills the result grid unless the mode is 3. It then
 * sizes both tables to the page width, binds the sorted single results to the protocol band, and
 * draws chart1 as a bar chart in mode 4 or as a DP-gram in any other mode. ReportParameterSet must
 * be assigned before printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

public partial class DpoaeDiagnosticDetailReportA4 : XtraReport, IAcceptReportParameterSet
{
   public ReportParameterSet? ReportParameterSet { get; set; }

   /// <summary>
   /// The helper is checked before InitializeComponent runs, so a null argument never leaves a
   /// half-built report. The DpGramViewer gets a null test viewer model and is only used to draw
   /// into chart1.
   /// </summary>
   public DpoaeDiagnosticDetailReportA4(IDevExpressLayoutHelper devExpressLayoutHelper)
   {
      if(devExpressLayoutHelper == null)
      {
         throw new ArgumentNullException(nameof(devExpressLayoutHelper));
      }
      InitializeComponent();

      _devExpressLayoutHelper = devExpressLayoutHelper;

      var dpGramViewerViewModel = new DpGramViewerViewModel();
      dpGramViewer = new DpGramViewer((ITestViewerViewModel?)null, dpGramViewerViewModel!, devExpressLayoutHelper)
      {
         Dock = System.Windows.Forms.DockStyle.Fill
      };

      // Every data step waits until printing, because the parameter set is assigned after
      // construction; Dispose removes this handler.
      BeforePrint += OnBeforePrint;
   }

   protected override void Dispose(bool disposing)
   {
      // The flag is set only on the disposing path, so a repeated Dispose(true) skips the
      // unsubscribe and the call to base.
      if(_isDisposed)
      {
         return;
      }

      if(disposing)
      {
         BeforePrint -= OnBeforePrint;
         components?.Dispose();

         _isDisposed = true;
      }

      base.Dispose(disposing);
   }


   private void OnBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
   {
      // A missing set, a missing key and a value that is not ITestInformation all end in the same
      // exception.
      if(ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var data) ||
         data is not AudiologyTestManagement.Contracts.Model.ITestInformation testDetail)
      {
         throw new ArgumentNullException("TestDetailInformation");
      }

      // Any other test type leaves the report unbound and blank instead of failing.
      if(testDetail is not DpoaeDiagnosticTestInformation diagnosticTest)
      {
         return;
      }

      if(diagnosticTest.DpDiagnosticMode != 3)
      {
         BindTestResultGridData(diagnosticTest);
      }

      // The header table and the row table get the same width, so their seven columns line up.
      var pageWidth = this.GetPageWidth();
      xrTable2.Width = pageWidth;
      xrTable4.Width = pageWidth;

      // Results with (F2, L2) of (2000, 65), (1000, 65) and (1000, 55) come out as (1000, 55),
      // (1000, 65), (2000, 65).
      var sortedResults = diagnosticTest.GetDpSingleTestResultList().OrderBy(str => str.Frequency2).ThenBy(str => str.StimulusLevel2);

      CreateAllResultsTableBinding(sortedResults);

      // Returning after the bar chart stops the DP-gram from drawing over chart1.
      if(diagnosticTest.DpDiagnosticMode == 4)
      {
         var dpBarChartViewer = new DpChartViewer(DpoaeHelper.DpDiagFixedFrequencies, _devExpressLayoutHelper);
         dpBarChartViewer.UpdateDpBarChart(diagnosticTest.Ear, diagnosticTest.Frequency2Elements,
            diagnosticTest.Frequency2NominalLevelElements, diagnosticTest.DpoaeElements, diagnosticTest.NoiseElements,
            diagnosticTest.SingleResultElements, chart1, true, 0);

         return;
      }
      dpGramViewer.UpdateDpGram(diagnosticTest, chart1, false);

   }


   private void BindTestResultGridData(DpoaeDiagnosticTestInformation? testDetail)

   {
      if(testDetail == null)
      {
         return;
      }
      DpoaeDiagnosticUiHelper.PopulateResultGrid(testResultGridView, gridTestResults, testDetail, 65);
   }

   private void CreateAllResultsTableBinding(IEnumerable<DpSingleTestResult> sortedResults)
   {
      // Count() runs through the whole sequence. An empty sequence hides the whole band, header
      // included.
      if(sortedResults == null || sortedResults.Count() == 0)
      {
         testProtocol.Visible = false;
      }
      else
      {
         testProtocol.Visible = true;
      }
      // Select is lazy, so the UI rows are built when the report reads the data source.
      IEnumerable<DpSingleResultUi> sortedResultsUi = sortedResults.Select(result => new DpSingleResultUi
      {
         Dpoae = result.Dpoae, Frequency1 = result.Frequency1, Frequency2 = result.Frequency2,
         Noise = result.Noise, StimulusLevel1 = result.StimulusLevel1, StimulusLevel2 = result.StimulusLevel2,
         TestResult = result.TestResult, ResultImage = DpoaeHelper.GetResultImage(result.TestResult)
      });

      // Property names are plain strings, so renaming a DpSingleResultUi member is not caught when
      // compiling.
      var stimulusBinding = new XRBinding("Text", sortedResultsUi, "StimulusLevelL2L1");
      var f2Binding = new XRBinding("Text", sortedResultsUi, "Frequency2");
      var f1Binding = new XRBinding("Text", sortedResultsUi, "Frequency1");
      // F1 keeps one decimal, so 12.345 prints as 12.3.
      var dpoaeBinding = new XRBinding("Text", sortedResultsUi, "Dpoae", "{0:F1}");
      var noiseBinding = new XRBinding("Text", sortedResultsUi, "Noise", "{0:F1}");
      var snrBinding = new XRBinding("Text", sortedResultsUi, "SignalNoiseRatio", "{0:F1}");
      // The image binding targets the picture box inside the result cell, not the cell's text.
      var resultBinding = new XRBinding("Image", sortedResultsUi, "ResultImage");

      testProtocol.DataSource = sortedResultsUi;
      _xrSingleResultGridStimulusL1L2.DataBindings.Add(stimulusBinding);
      _xrSingleResultGridCellF2.DataBindings.Add(f2Binding);
      _xrSingleResultGridCellF1.DataBindings.Add(f1Binding);
      _xrSingleResultGridCellDp.DataBindings.Add(dpoaeBinding);
      _xrSingleResultGridNoise.DataBindings.Add(noiseBinding);
      _xrSingleResultGridCellSnr.DataBindings.Add(snrBinding);
      _xrPictureBox1.DataBindings.Add(resultBinding);
   }

   /// <summary>
   /// Describes the report to its host: A4 paper, half a page of content, test detail, keyed by the
   /// diagnostic test type signature.
   /// </summary>
   public static readonly SubReportInformation SubReportInformation =
      new(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail,
         typeof(DpoaeDiagnosticDetailReportA4), DpoaeDiagnosticTestInformation.TestTypeSignature);

   private DpGramViewer dpGramViewer;
   private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
   private bool _isDisposed;
}
