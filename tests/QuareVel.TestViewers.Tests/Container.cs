using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// Builds the container as the program's start does: the viewer commons, the user interface
/// services, then the viewers' own registrations.
/// </summary>
internal static class Container
{
    public static ITypeResolverService Create(params Action<ITypeRegistrationService>[] registrations)
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationTestViewerCommonWindowsForms.RegisterTestViewerCommonDependencies(typeManagementService);
        DependencyRegistrationUserInterfaceCommon.RegisterServices(typeManagementService);
        // The stored tests' raw data is read by the program's data layer; these tests hand the
        // viewers tests read from device images instead.
        typeManagementService.TryRegisterExistingSingletonInstance<IDeserializeTestDetailDataService>(new NoStoredTests());
        foreach (var register in registrations)
        {
            register(typeManagementService);
        }

        return typeManagementService.RegistrationComplete();
    }

    /// <summary>
    /// Opens the viewer of the test's type as the host does and starts it with the test.
    /// </summary>
    public static ITestViewer Show(this ITypeResolverService typeResolver, ITestInformation test)
    {
        var viewer = typeResolver.Resolve<IProvideTestViewerCreationService>().Create(test.DetailTestTypeSignature);
        ((UserInterface.Contracts.Gui.Services.IProvideStartOperation)viewer).Start(test);
        return viewer;
    }

    /// <summary>
    /// The controls of a viewer of the given type, searched through all its children.
    /// </summary>
    public static IEnumerable<T> Find<T>(this System.Windows.Forms.Control control) where T : System.Windows.Forms.Control =>
        control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => (child is T found ? new[] { found } : Enumerable.Empty<T>()).Concat(child.Find<T>()));

    /// <summary>
    /// Whether the viewer shows the control of that name in its layout.
    /// </summary>
    public static bool Shows(this System.Windows.Forms.Control viewer, string controlName)
    {
        var control = viewer.Find<System.Windows.Forms.Control>().Single(c => c.Name == controlName);
        return viewer.Find<DevExpress.XtraLayout.LayoutControl>().Select(layout => layout.GetItemByControl(control)).Single(item => item != null).ContentVisible;
    }

    /// <summary>
    /// Creates the A4 detail report of the test as the patient report does, hands it the test's
    /// parameters and prints it; the report's text is given back.
    /// </summary>
    public static string PrintDetailReport(this ITypeResolverService typeResolver, ITestInformation test, out DevExpress.XtraReports.UI.XtraReport report)
    {
        Assert.True(typeResolver.Resolve<UserInterface.Contracts.Reports.Services.IProvideSubReportCreationService>().TryCreate(
            new UserInterface.Model.Reports.SubReports.SubReportInformation
            {
                PaperFormat = UserInterface.Model.Reports.ReportPaperFormat.A4,
                PageConsumption = UserInterface.Model.Reports.SubReports.SubReportPageConsumption.HalfPage,
                ContentType = UserInterface.Model.Reports.SubReports.SubReportContentType.TestDetail,
                DetailReportSignature = test.DetailTestTypeSignature
            }, out report));
        ((UserInterface.Contracts.Reports.IAcceptReportParameterSet)report).ReportParameterSet = new UserInterface.Model.Reports.ReportParameterSet
        {
            new UserInterface.Model.Reports.ReportParameter { Name = Signatures.ReportParameterTestDetailId, Value = Guid.NewGuid() },
            new UserInterface.Model.Reports.ReportParameter { Name = Signatures.ReportParameterAudiologyTestInformation, Value = new AudiologyTestManagement.Model.AudiologyTestInformation() },
            new UserInterface.Model.Reports.ReportParameter { Name = Signatures.ReportParameterTestDetailInformation, Value = test },
        };
        var text = new System.IO.MemoryStream();
        report.ExportToText(text);
        return System.Text.Encoding.UTF8.GetString(text.ToArray());
    }

    /// <summary>
    /// Registers a viewer's reports as the program's start does and finds each as the patient
    /// reports ask for it: the detail report (half page) and the side-by-side report (full page),
    /// on A4 and Letter paper.
    /// </summary>
    public static Type[] FindReports(Action<UserInterface.Contracts.Reports.Services.IProvideSubReportRegistrationService> registerSubReports, Guid testTypeSignature)
    {
        var registry = Create().Resolve<UserInterface.Contracts.Reports.Services.IProvideSubReportRegistrationService>();
        registerSubReports(registry);
        return (from pageConsumption in new[] { UserInterface.Model.Reports.SubReports.SubReportPageConsumption.HalfPage, UserInterface.Model.Reports.SubReports.SubReportPageConsumption.FullPage }
                from paperFormat in new[] { UserInterface.Model.Reports.ReportPaperFormat.A4, UserInterface.Model.Reports.ReportPaperFormat.Letter }
                select registry.TryGet(new UserInterface.Model.Reports.SubReports.SubReportInformation
                {
                    PaperFormat = paperFormat, PageConsumption = pageConsumption, DetailReportSignature = testTypeSignature,
                    ContentType = UserInterface.Model.Reports.SubReports.SubReportContentType.TestDetail
                }, out var type) ? type : null).ToArray();
    }

    /// <summary>
    /// The controls of a report of the given type, through all its bands.
    /// </summary>
    public static IEnumerable<T> AllControls<T>(this DevExpress.XtraReports.UI.XtraReport report) where T : DevExpress.XtraReports.UI.XRControl =>
        report.Bands.SelectMany(band => All(band)).OfType<T>();

    private static IEnumerable<DevExpress.XtraReports.UI.XRControl> All(DevExpress.XtraReports.UI.XRControl control) =>
        control.Controls.Cast<DevExpress.XtraReports.UI.XRControl>().SelectMany(child => new[] { child }.Concat(All(child)));

    private sealed class NoStoredTests : IDeserializeTestDetailDataService
    {
        public ITestInformation Deserialize(byte[] testRawData, int? testRawDataType, Guid? testRawDataSerializerConfigurationId) => throw new NotSupportedException();
    }
}
