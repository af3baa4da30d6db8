using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

using DevExpress.XtraReports.UI;

using System.ComponentModel;

namespace QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultTestDetail;

/// <summary>
/// Sub report for multiple audiology tests with sub test details.
/// </summary>
public partial class SinglePatientScreeningResultTestDetailSubReport : XtraReport, IAcceptReportParameterSet
{
    #region Fields

    private readonly ISetupReportService _reportSetupService;
    private readonly ITypeResolverService _typeResolverService;
    private readonly ICreateReportParameterService _reportParameterCreationService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SinglePatientScreeningResultTestDetailSubReport"/> class.
    /// </summary>
    private SinglePatientScreeningResultTestDetailSubReport()
    {
        InitializeComponent();

        // The Dispose override in the designer file removes this subscription.
        BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SinglePatientScreeningResultTestDetailSubReport"/> class.
    /// </summary>
    /// <param name="reportSetupService">Service for setting up reports.</param>
    /// <param name="typeResolverService">Type resolver service.</param>
    /// <param name="reportParameterCreationService">Service for creating report parameters.</param>
    /// <exception cref="ArgumentNullException">Something is <see langword="null"/>.</exception>
    public SinglePatientScreeningResultTestDetailSubReport(
        ISetupReportService reportSetupService,
        ITypeResolverService typeResolverService,
        ICreateReportParameterService reportParameterCreationService)
        : this()
    {
        // All three services are used during BeforePrint, so they are checked here rather than
        // failing later while printing.
        ArgumentNullException.ThrowIfNull(reportSetupService);
        ArgumentNullException.ThrowIfNull(typeResolverService);
        ArgumentNullException.ThrowIfNull(reportParameterCreationService);

        _reportSetupService = reportSetupService;

        _typeResolverService = typeResolverService;
        _reportParameterCreationService = reportParameterCreationService;
    }

    #endregion

    #region IAcceptReportParameterSet

    /// <summary>
    /// Gets or sets all parameters required for report generation.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }

    #endregion

    #region Private Methods

    /// <summary>
    /// Sets the report result before print.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // Note: Setup report paper format
        _reportSetupService.ApplyPaperFormat(this);
        // Note: Setup strings and texts
        _reportSetupService.ApplySystemLanguageFont(this);

        // Returns without adding sections when no parameter set is assigned, the value is missing
        // or not of this dictionary type, or the stored dictionary is null. A null
        // ReportParameterSet makes the result null, which also fails the "!= true" check.
        if (ReportParameterSet?.TryGetComplexValue<Dictionary<global::QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation[], (IEnumerable<global::QuareVel.CommentManagement.Model.FreeTextComment>, IEnumerable<global::QuareVel.CommentManagement.Model.PredefinedCommentAssociation>)>>(
            Signatures.ReportParameterAudiologyTestInformationList, out var dictionary) != true || dictionary is null)
        {
            return;
        }

        // Counts only groups that produce a section. Skipped empty groups do not advance it, so
        // they cannot shift where page breaks start.
        var reportSubPositionIndex = 0;
        var sectionCount = dictionary.Keys.Count(tests => tests.Length > 0);
        foreach (var entry in dictionary)
        {
            var audiologyTestInformation = entry.Key;
            // A group with an empty test array adds no section and no page break.
            if (audiologyTestInformation.Length == 0)
            {
                continue;
            }

            reportSubPositionIndex++;

            ReportParameterSet reportParameterSetSubReport = new();
            reportParameterSetSubReport.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformationList, audiologyTestInformation));
            // Comment parameters are added only when they have entries, so the detail sub report
            // sees a missing parameter instead of an empty list. A null comment sequence here
            // would throw rather than be skipped.
            if (entry.Value.Item1.Any())
            {
                reportParameterSetSubReport.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestFreeTextComments, entry.Value.Item1));
            }
            if (entry.Value.Item2.Any())
            {
                reportParameterSetSubReport.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestPredefinedComments, entry.Value.Item2));
            }

            // A separate sub report instance is resolved for every group, because each one
            // receives its own parameter set.
            var subReport = _typeResolverService.Resolve<ScreeningResultTestDetailReportSubReport>();
            // The page break follows its section, so every non-empty group but the last carries one
            // and each group starts a new page without a trailing empty page.
            this.AppendSubReportAssignParameterSet(subReport, reportParameterSetSubReport, ReportContentPosition.Detail, appendPageBreak: reportSubPositionIndex < sectionCount);
        }
    }

    #endregion
}
