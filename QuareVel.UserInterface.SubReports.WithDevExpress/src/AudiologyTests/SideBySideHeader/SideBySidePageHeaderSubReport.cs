/*
 * Two DevExpress sub-reports that each hold a detail band with two labels, one for the left side
 * and one for the right. Their layout comes from the resource manager, keyed by control name.
 * Before printing, each asks the injected setup service to apply the paper format. If the
 * resulting PaperKind is the other format (Letter for the A4 class, A4 for the Letter class), it
 * right-aligns the left-side label. The private constructor builds the controls and hooks the
 * handler, and the public constructor chains to it and then stores the service.
 */
using System;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.SideBySideHeader
{
  public class SideBySidePageHeaderSubReportA4 : DevExpress.XtraReports.UI.XtraReport

  {
    /* ##################################################################### */
    #region fields

    private readonly ISetupReportService _reportSetupService;
    /// <summary>
    /// Disposed only when non-null, so Dispose tolerates it never being assigned.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.XRLabel _xrPageHeaderRightSideTests;
    private DevExpress.XtraReports.UI.XRLabel _xrPageHeaderLeftSideTests;
    #endregion
    /* ##################################################################### */
    #region constructor

    private SideBySidePageHeaderSubReportA4()
    {
      InitializeComponent();
      // Hooked in the private constructor so every instance gets it, but the handler uses
      // _reportSetupService, which only the public constructor sets.
      this.BeforePrint += OnBeforePrint;
    }
    public SideBySidePageHeaderSubReportA4(ISetupReportService reportSetupService) : this()
    {
      // A null service is rejected up front because OnBeforePrint calls it without a check.
      _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
    }
    #endregion
    /* ####################################################################### */
    #region event handler

    private void OnBeforePrint(object? sender, System.ComponentModel.CancelEventArgs e)
    {
      // Runs before the PaperKind test so the test sees whatever format this call leaves on the
      // report.
      _reportSetupService.ApplyPaperFormat(this);
      // For example, if the service sets Letter on this A4 report, the left label is
      // right-aligned; if it leaves A4, nothing changes.
      if (this.PaperKind == DevExpress.Drawing.Printing.DXPaperKind.Letter)
      {
        if (this._xrPageHeaderLeftSideTests is not null) this.AlignRight(this._xrPageHeaderLeftSideTests);
      }
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // The base disposal runs on both the disposing and the finalizer paths.
      base.Dispose(disposing);
    }
    #endregion
    #region Component Designer generated code

    /// <summary>
    /// Each control is created, then gets its layout from the resources under its own name, inside
    /// BeginInit/EndInit so the settings apply as one batch.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySidePageHeaderSubReportA4));
      this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
      this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
      this.Detail = new DevExpress.XtraReports.UI.DetailBand();
      this._xrPageHeaderRightSideTests = new DevExpress.XtraReports.UI.XRLabel();
      this._xrPageHeaderLeftSideTests = new DevExpress.XtraReports.UI.XRLabel();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // TopMargin
      // 
      resources.ApplyResources(this.TopMargin, "TopMargin");
      this.TopMargin.Name = "TopMargin";
      // 
      // BottomMargin
      // 
      resources.ApplyResources(this.BottomMargin, "BottomMargin");
      this.BottomMargin.Name = "BottomMargin";
      // 
      // Detail
      // 
      this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._xrPageHeaderRightSideTests,
            this._xrPageHeaderLeftSideTests});
      resources.ApplyResources(this.Detail, "Detail");
      this.Detail.Name = "Detail";
      // 
      // _xrPageHeaderRightSideTests
      // 
      resources.ApplyResources(this._xrPageHeaderRightSideTests, "_xrPageHeaderRightSideTests");
      this._xrPageHeaderRightSideTests.Name = "_xrPageHeaderRightSideTests";
      this._xrPageHeaderRightSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this._xrPageHeaderRightSideTests.StylePriority.UseFont = false;
      this._xrPageHeaderRightSideTests.StylePriority.UseForeColor = false;
      this._xrPageHeaderRightSideTests.StylePriority.UseTextAlignment = false;
      // 
      // _xrPageHeaderLeftSideTests
      // 
      resources.ApplyResources(this._xrPageHeaderLeftSideTests, "_xrPageHeaderLeftSideTests");
      this._xrPageHeaderLeftSideTests.Name = "_xrPageHeaderLeftSideTests";
      this._xrPageHeaderLeftSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this._xrPageHeaderLeftSideTests.StylePriority.UseFont = false;
      this._xrPageHeaderLeftSideTests.StylePriority.UseForeColor = false;
      this._xrPageHeaderLeftSideTests.StylePriority.UseTextAlignment = false;
      // 
      // SideBySidePageHeaderSubReportA4
      // 
      this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
      resources.ApplyResources(this, "$this");
      this.Version = "19.1";
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }
    #endregion

  }
  /// <summary>
  /// Same layout as the A4 class, but the left label is realigned when the format turns out to be
  /// A4.
  /// </summary>
  public class SideBySidePageHeaderSubReportLetter : DevExpress.XtraReports.UI.XtraReport

  {
    /* ##################################################################### */
    #region fields

    private readonly ISetupReportService _reportSetupService;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.XRLabel _xrPageHeaderRightSideTests;
    private DevExpress.XtraReports.UI.XRLabel _xrPageHeaderLeftSideTests;
    #endregion
    /* ##################################################################### */
    #region constructor

    private SideBySidePageHeaderSubReportLetter()
    {
      InitializeComponent();
      this.BeforePrint += OnBeforePrint;
    }
    public SideBySidePageHeaderSubReportLetter(ISetupReportService reportSetupService) : this()
    {
      _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
    }
    #endregion
    /* ####################################################################### */
    #region event handler

    private void OnBeforePrint(object? sender, System.ComponentModel.CancelEventArgs e)
    {
      _reportSetupService.ApplyPaperFormat(this);
      // Mirror of the A4 class's check: the realignment happens only when the applied format is
      // A4.
      if (this.PaperKind == DevExpress.Drawing.Printing.DXPaperKind.A4)
      {
        if (this._xrPageHeaderLeftSideTests is not null) this.AlignRight(this._xrPageHeaderLeftSideTests);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySidePageHeaderSubReportLetter));
      this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
      this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
      this.Detail = new DevExpress.XtraReports.UI.DetailBand();
      this._xrPageHeaderRightSideTests = new DevExpress.XtraReports.UI.XRLabel();
      this._xrPageHeaderLeftSideTests = new DevExpress.XtraReports.UI.XRLabel();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // TopMargin
      // 
      resources.ApplyResources(this.TopMargin, "TopMargin");
      this.TopMargin.Name = "TopMargin";
      // 
      // BottomMargin
      // 
      resources.ApplyResources(this.BottomMargin, "BottomMargin");
      this.BottomMargin.Name = "BottomMargin";
      // 
      // Detail
      // 
      this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._xrPageHeaderRightSideTests,
            this._xrPageHeaderLeftSideTests});
      resources.ApplyResources(this.Detail, "Detail");
      this.Detail.Name = "Detail";
      // 
      // _xrPageHeaderRightSideTests
      // 
      resources.ApplyResources(this._xrPageHeaderRightSideTests, "_xrPageHeaderRightSideTests");
      this._xrPageHeaderRightSideTests.Name = "_xrPageHeaderRightSideTests";
      this._xrPageHeaderRightSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this._xrPageHeaderRightSideTests.StylePriority.UseFont = false;
      this._xrPageHeaderRightSideTests.StylePriority.UseForeColor = false;
      this._xrPageHeaderRightSideTests.StylePriority.UseTextAlignment = false;
      // 
      // _xrPageHeaderLeftSideTests
      // 
      resources.ApplyResources(this._xrPageHeaderLeftSideTests, "_xrPageHeaderLeftSideTests");
      this._xrPageHeaderLeftSideTests.Name = "_xrPageHeaderLeftSideTests";
      this._xrPageHeaderLeftSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this._xrPageHeaderLeftSideTests.StylePriority.UseFont = false;
      this._xrPageHeaderLeftSideTests.StylePriority.UseForeColor = false;
      this._xrPageHeaderLeftSideTests.StylePriority.UseTextAlignment = false;
      // 
      // SideBySidePageHeaderSubReportLetter
      // 
      this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
      resources.ApplyResources(this, "$this");
      this.Version = "19.1";
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }
    #endregion

  }
}
