/*
 * A sub-report that prints a translated patient-comments heading. When its parameter set carries
 * patient comments, it appends a TestCommentSubReport that shows them. On BeforePrint it sets the
 * label, then applies paper format and font. Next it looks up the patient tuple under
 * ReportParameterPatients and builds a fresh parameter set holding only the non-empty comment
 * collections. Finally it resolves the child report and appends it with that set.
 * ReportParameterSet must be assigned by the caller before printing, or only the heading prints.
 * Dispose unhooks the handler once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PatientComments
{
  public class PatientCommentSubReport : DevExpress.XtraReports.UI.XtraReport, IAcceptReportParameterSet

  {
    /* ##################################################################### */
    #region fields

    private readonly ISetupReportService _reportSetupService;
    private readonly ITypeResolverService _typeResolverService;
    private readonly ICreateReportParameterService _reportParameterCreationService;
    /// <summary>
    /// Set only on the disposing path, so a second Dispose(true) returns early instead of unhooking
    /// again.
    /// </summary>
    private bool _isDisposed;
    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
    private GroupHeaderBand GroupHeader1;
    private XRLabel _labelPatientComments;
    #endregion
    /* ##################################################################### */
    #region constructor

    private PatientCommentSubReport()
    {
      InitializeComponent();
      // The handler relies on all three services, which only the public constructor assigns.
      this.BeforePrint += OnBeforePrint;
    }
    public PatientCommentSubReport(ISetupReportService reportSetupService, ITypeResolverService typeResolverService,
                                   ICreateReportParameterService reportParameterCreationService) : this()
    {
      ArgumentNullException.ThrowIfNull(reportSetupService);
      ArgumentNullException.ThrowIfNull(typeResolverService);
      ArgumentNullException.ThrowIfNull(reportParameterCreationService);
      _reportSetupService = reportSetupService;
      _typeResolverService = typeResolverService;
      _reportParameterCreationService = reportParameterCreationService;
    }
    #endregion

    #region IAccessReportParameter

    /// <summary>
    /// Read in OnBeforePrint; if it is left null, the report stops after the heading and
    /// formatting.
    /// </summary>
    public ReportParameterSet? ReportParameterSet { get; set; }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (_isDisposed) return;
      if (disposing)
      {
        // Detaches the handler so the disposed report no longer reacts to print events.
        this.BeforePrint -= OnBeforePrint;
        _isDisposed = true;
      }
      base.Dispose(disposing);
    }
    /* ####################################################################### */
    #region event handler


    private void OnBeforePrint(object? sender, CancelEventArgs e)
    {
      // Stays null unless TryGetComplexValue finds the patients entry.
      object? reportParameter = null;
      // The heading is set before any parameter checks, so it prints even when there are no
      // comments; a null ResourceManager throws instead.
      AssignTextToLabel(_labelPatientComments, _reportSetupService.GetSystemLanguageTranslation(QuareVel.UserInterface.SubReports.WithDevExpress.Properties.SubReportResource.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined"
                                               ),    "PatientCommentsSubReport_PatientComments_Label"));
      _reportSetupService.ApplyPaperFormat(this);
      _reportSetupService.ApplySystemLanguageFont(this);
      // Returns when the set is null (the ?. yields null, which is not true) or when the key is
      // absent.
      if (ReportParameterSet?.TryGetComplexValue(Signatures.ReportParameterPatients, out reportParameter) is not true) return;
      // as yields null if the stored value is not exactly this nested tuple type.
      var dataTuple = reportParameter as (DtoPatientInformation, (IEnumerable<FreeTextComment>,
                                           IEnumerable<PredefinedCommentAssociation>))?;
      // Returns when the cast failed or both collections are null or empty. For example, empty
      // free text with one predefined comment proceeds.
      if (dataTuple is not { }
                    data || (data.Item2.Item1 is null || data.Item2.Item1.Any() is false)
                         && (data.Item2.Item2 is null || data.Item2.Item2.Any() is false))
      {
        return;
      }
      // A new set, so the child sees only the comment parameters and not the patient entry.
      ReportParameterSet reportParameterSet = new ReportParameterSet();

      // For example, two free-text comments with no predefined ones give a set with just this
      // free-text entry.
      if(data.Item2.Item1?.Any() == true) reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestFreeTextComments, data.Item2.Item1));
      if (data.Item2.Item2?.Any() == true) reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestPredefinedComments, data.Item2.Item2));
      // The child comes from the resolver, so it gets its own services rather than being built
      // here.
      TestCommentSubReport testCommentSubReport = _typeResolverService.Resolve<TestCommentSubReport>();
      // The scale is fixed at 1.0 before appending, so the child is not scaled relative to this
      // report.
      testCommentSubReport.CustomScale = 1.0f;
      this.AppendSubReportAssignParameterSet(testCommentSubReport, reportParameterSet);
    }
    #endregion
    /* ####################################################################### */
    #region methods

    private void AssignTextToLabel(XRLabel xrLabel, string text)
    {
      // Guards against the repx lookup having produced no label.
      if (xrLabel is null) return;
      xrLabel.Text = text;
    }
    #endregion
    #region Component Designer generated code

    /// <summary>
    /// The bands and label are looked up by name in the embedded repx layout, so each name must
    /// match an entry there.
    /// </summary>
    private void InitializeComponent()
    {
      DevExpress.XtraReports.ReportInitializer reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PatientComments.PatientCommentSubReport.repx");
      this.topMarginBand1 = reportInitializer.GetControl<TopMarginBand>("topMarginBand1");
      this.detailBand1 = reportInitializer.GetControl<DetailBand>("detailBand1");
      this.bottomMarginBand1 = reportInitializer.GetControl<BottomMarginBand>("bottomMarginBand1");
      this.GroupHeader1 = reportInitializer.GetControl<GroupHeaderBand>("GroupHeader1");
      this._labelPatientComments = reportInitializer.GetControl<XRLabel>("_labelPatientComments");
    }
    #endregion
  }
}
