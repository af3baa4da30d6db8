/*
 * Builds an A4 tymp detail report and fills it when printing starts. The constructor lays out the
 * bands, labels and chart, then hooks OnBeforePrint. OnBeforePrint reads a Guid test detail id and
 * a test information object from ReportParameterSet. When the information is a
 * TympTestInformation, FillFields copies four value texts and the chart from TympViewerHelper onto
 * the page. Labels that FillFields does not set keep the texts they get from resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.IoC.Contracts;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;

namespace QuareVel.TestViewer.Tymp.WindowsForms.Report;

/// <summary>
/// One-page A4 sheet for a single tymp test, filled the same way as TympDetailReportLetter.
/// </summary>
public class TympDetailReportA4 : XtraReport, IAcceptReportParameterSet
{
    #region members

    /// <summary>
    /// Describes this report as the one-page A4 info sub-report for tymp tests.
    /// </summary>
    public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(TympDetailReportA4), TympTestInformation.TestTypeSignature);

    private readonly IProvideTestDetailResultTextService _testDetailResultService;

    /// <summary>
    /// Holds no components in the code shown, so Dispose skips it while it stays null.
    /// </summary>
    private IContainer components;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private XRLabel thresholdLabel;
    private XRLabel labelProbetone;
    private XRLabel scoreLabel;
    private XRLabel labelPeak;
    private DetailBand Detail;
    private XRLabel discrlossLabel;
    private XRLabel labelPressure;
    private XRLabel languageLabel;
    private XRLabel labelECV;
    /// <summary>
    /// Hosts the Windows Forms chart1 inside the report band, so the curve drawn on chart1 prints
    /// with the page.
    /// </summary>
    private WinControlContainer winControlContainer1;
    private Chart chart1;

    #endregion

    #region construction

    public TympDetailReportA4()
    {
        InitializeComponent();
        // Subscribed after InitializeComponent, so the labels and chart the handler writes to
        // already exist.
        BeforePrint += OnBeforePrint;
    }

    #endregion

    #region event handling

    /// <summary>
    /// A missing parameter set, or a test detail id that is absent or not a Guid, skips filling
    /// without error, so the page keeps its laid-out texts.
    /// </summary>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        if (ReportParameterSet is null)
        {
            return;
        }

        // The id is only tested for being present and boxed as a Guid, and its value goes no
        // further; a string holding a Guid fails this test.
        if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testDetailId) || testDetailId is not Guid)
        {
            return;
        }

        // Unlike a bad id, test information that is absent or not ITestInformation throws here.
        if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testInformation) || testInformation is not ITestInformation)
            throw new ArgumentNullException("TestDetailInformation");

        // Information of any other ITestInformation type becomes null here, and the fields stay
        // unfilled.
        FillFields(testInformation as TympTestInformation);
    }
    #endregion

    #region read/write properties
    /// <summary>
    /// Read only when printing starts, so the caller must assign it before the report prints.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }
    #endregion

    /// <summary>
    /// Sets the four value labels, then draws the curve; null input changes nothing.
    /// </summary>
    private void FillFields(TympTestInformation testInformation)
    {
        if (testInformation is null)
            return;

        // The texts come from TympViewerHelper and replace the resource texts; scoreLabel,
        // thresholdLabel, discrlossLabel and languageLabel stay untouched.
        labelECV.Text = TympViewerHelper.GetEcvText(testInformation);
        labelPeak.Text = TympViewerHelper.GetPeakText(testInformation);
        labelProbetone.Text = TympViewerHelper.GetProbetoneText(testInformation);
        labelPressure.Text = TympViewerHelper.GetPressureText(testInformation);

        // Runs after the labels are set and writes into chart1, the control that
        // winControlContainer1 shows on the page.
        TympViewerHelper.DrawTympChart(chart1, testInformation);
    }

    /// <summary>
    /// Frees the component container only on an explicit dispose, then lets the base report release
    /// its bands and controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each control's size, position and text come from resources under its own name, between
    /// BeginInit and EndInit on the chart and the report.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(TympDetailReportA4));
        labelProbetone = new XRLabel();
        scoreLabel = new XRLabel();
        labelPeak = new XRLabel();
        thresholdLabel = new XRLabel();
        TopMargin = new TopMarginBand();
        BottomMargin = new BottomMarginBand();
        Detail = new DetailBand();
        winControlContainer1 = new WinControlContainer();
        chart1 = new Chart();
        discrlossLabel = new XRLabel();
        labelPressure = new XRLabel();
        languageLabel = new XRLabel();
        labelECV = new XRLabel();
        ((ISupportInitialize)chart1).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        // 
        // labelProbetone
        // 
        resources.ApplyResources(labelProbetone, "labelProbetone");
        labelProbetone.Name = "labelProbetone";
        labelProbetone.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        labelProbetone.StylePriority.UsePadding = false;
        // 
        // scoreLabel
        // 
        resources.ApplyResources(scoreLabel, "scoreLabel");
        scoreLabel.Name = "scoreLabel";
        scoreLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        scoreLabel.StylePriority.UsePadding = false;
        scoreLabel.StylePriority.UseTextAlignment = false;
        // 
        // labelPeak
        // 
        resources.ApplyResources(labelPeak, "labelPeak");
        labelPeak.Name = "labelPeak";
        labelPeak.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        labelPeak.StylePriority.UsePadding = false;
        // 
        // thresholdLabel
        // 
        resources.ApplyResources(thresholdLabel, "thresholdLabel");
        thresholdLabel.Name = "thresholdLabel";
        thresholdLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        thresholdLabel.StylePriority.UsePadding = false;
        thresholdLabel.StylePriority.UseTextAlignment = false;
        // 
        // TopMargin
        // 
        resources.ApplyResources(TopMargin, "TopMargin");
        TopMargin.Name = "TopMargin";
        // 
        // BottomMargin
        // 
        resources.ApplyResources(BottomMargin, "BottomMargin");
        BottomMargin.Name = "BottomMargin";
        // 
        // Detail
        // 
        Detail.Controls.AddRange(new XRControl[] {
            winControlContainer1,
            discrlossLabel,
            labelPressure,
            languageLabel,
            labelECV,
            labelProbetone,
            scoreLabel,
            labelPeak,
            thresholdLabel});
        resources.ApplyResources(Detail, "Detail");
        Detail.Name = "Detail";
        Detail.StylePriority.UseFont = false;
        // 
        // winControlContainer1
        // 
        resources.ApplyResources(winControlContainer1, "winControlContainer1");
        winControlContainer1.Name = "winControlContainer1";
        winControlContainer1.WinControl = chart1;
        // 
        // chart1
        // 
        resources.ApplyResources(chart1, "chart1");
        chart1.Name = "chart1";
        // 
        // discrlossLabel
        // 
        resources.ApplyResources(discrlossLabel, "discrlossLabel");
        discrlossLabel.Name = "discrlossLabel";
        discrlossLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        discrlossLabel.StylePriority.UsePadding = false;
        discrlossLabel.StylePriority.UseTextAlignment = false;
        // 
        // labelPressure
        // 
        resources.ApplyResources(labelPressure, "labelPressure");
        labelPressure.Name = "labelPressure";
        labelPressure.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        labelPressure.StylePriority.UsePadding = false;
        // 
        // languageLabel
        // 
        resources.ApplyResources(languageLabel, "languageLabel");
        languageLabel.Name = "languageLabel";
        languageLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        languageLabel.StylePriority.UsePadding = false;
        languageLabel.StylePriority.UseTextAlignment = false;
        // 
        // labelECV
        // 
        resources.ApplyResources(labelECV, "labelECV");
        labelECV.Name = "labelECV";
        labelECV.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
        labelECV.StylePriority.UsePadding = false;
        // 
        // TympDetailReportA4
        // 
        Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin});
        resources.ApplyResources(this, "$this");
        Version = "19.1";
        ((ISupportInitialize)chart1).EndInit();
        ((ISupportInitialize)this).EndInit();
    }
}
