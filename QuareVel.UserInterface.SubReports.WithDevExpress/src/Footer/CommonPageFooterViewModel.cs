/*
 * Builds the two strings shown in the page footers. Initialize reads the application version,
 * looks up the localized "PageFooter_PrintedOn" text through the setup service, and appends the
 * current time. It then pairs the application name with the version. ReportInformationUiData is
 * the plain holder whose property names the footer bindings use. CommonReportInformationUiData
 * stays null until Initialize runs, so callers must call Initialize before reading it.
 */
using System.ComponentModel;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Properties;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Footer;

public class CommonPageFooterViewModel : ObservableEntity, IViewModel
{
    private readonly ISetupReportService _reportSetupService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;
    private readonly IProvideApplicationNameService _applicationNameService;

    /// <summary>
    /// Replaced by a new instance on every Initialize call rather than updated in place.
    /// </summary>
    public ReportInformationUiData CommonReportInformationUiData { get; set; } = null!;

    public CommonPageFooterViewModel(ISetupReportService reportSetupService,
                                     IProvideDateTimeInformation dateTimeInformationService,
                                     IApplicationSystemInformationService applicationSystemInformationService,
                                     IProvideApplicationNameService applicationNameService)
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
        _applicationNameService = applicationNameService ?? throw new ArgumentNullException(nameof(applicationNameService));
    }

    /// <summary>
    /// The parameter is not read.
    /// </summary>
    public void Initialize(object? parameter)
    {
        var version = _applicationSystemInformationService.Get().Version;

        // Throws before any data is built, so the previous CommonReportInformationUiData stays in
        // place.
        var resourceManager = SubReportResource.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");
        var reportCreationText = _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PageFooter_PrintedOn");

        // DateTime.ToString with a format provider uses the general "G" pattern of the installed
        // UI culture. Example: with a translation of "Printed on", the text becomes "Printed on "
        // followed by that date and time. Application name "App" and version 2.1 give "App 2.1".
        CommonReportInformationUiData = new ReportInformationUiData
                                        {
                                            ReportCreationText = reportCreationText + " " + _dateTimeInformationService.Now.ToString(System.Globalization.CultureInfo.InstalledUICulture.DateTimeFormat),
                                            ApplicationInformation = _applicationNameService.GetApplicationName() + " " + version
                                        };
    }
}

/// <summary>
/// The DisplayName attributes give the labels shown for these fields. Bindings refer to them by
/// their property names.
/// </summary>
public class ReportInformationUiData
{
    [DisplayName("Report Creation Date")]
    public string ReportCreationText { get; set; } = null!;

    [DisplayName("Application Information")]
    public string ApplicationInformation { get; set; } = null!;
}
