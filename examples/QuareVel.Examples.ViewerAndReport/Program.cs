// A short host for a test viewer: it registers the viewer commons, the user interface services,
// the report services and the MAUS viewer as the program's start does, opens the viewer of a MAUS
// test in a window, and writes the test's detail report (A4, half page) to a PDF file.
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QuareVel;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Maus.WindowsForms;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
DependencyRegistrationTestViewerCommonWindowsForms.RegisterTestViewerCommonDependencies(typeManagementService);
DependencyRegistrationUserInterfaceCommon.RegisterServices(typeManagementService);
DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
DependencyRegistrationMausViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagementService);
DependencyRegistrationMausViewerWindowsForms.RegisterTestReports(typeManagementService);
// The host's data layer reads stored tests; this host hands the viewer its test directly.
typeManagementService.TryRegisterExistingSingletonInstance<IDeserializeTestDetailDataService>(new TestsHandedDirectly());
var resolver = typeManagementService.RegistrationComplete();
MausSubReportRegistrationService.RegisterSubReports(resolver.Resolve<IProvideSubReportRegistrationService>());

// A MAUS test of the youngest age group: 17 syllable sequences understood, nothing else.
var test = new MausTestInformation { Id = Guid.NewGuid(), AgeRef = 0, PointList = Enumerable.Range(0, 89).Select(i => i < 17 ? 1 : 0).ToArray() };

// The viewer of the test's type, started with the test and shown as the host shows it.
var viewer = (Control)resolver.Resolve<IProvideTestViewerCreationService>().Create(test.DetailTestTypeSignature);
((IProvideStartOperation)viewer).Start(test);
using (var window = new Form { Text = "MAUS", Width = 800, Height = 600 })
{
    viewer.Dock = DockStyle.Fill;
    window.Controls.Add(viewer);
    window.Show();
    Application.DoEvents();
    var scores = Enumerable.Range(0, 6).Select(i => Controls(viewer).Single(control => control.Name == "_score" + i).Text);
    Console.WriteLine($"Viewer {viewer.GetType().Name} shows the scores {string.Join(", ", scores)}");
}

// The test's detail report as the patient report asks for it, written to a PDF file.
resolver.Resolve<IProvideSubReportCreationService>().TryCreate(new SubReportInformation
{
    PaperFormat = ReportPaperFormat.A4, PageConsumption = SubReportPageConsumption.HalfPage, ContentType = SubReportContentType.TestDetail,
    DetailReportSignature = test.DetailTestTypeSignature
}, out XtraReport report);
((IAcceptReportParameterSet)report).ReportParameterSet = new ReportParameterSet
{
    new ReportParameter { Name = Signatures.ReportParameterTestDetailId, Value = test.Id },
    new ReportParameter { Name = Signatures.ReportParameterAudiologyTestInformation, Value = new AudiologyTestInformation { TestName = "MAUS" } },
    new ReportParameter { Name = Signatures.ReportParameterTestDetailInformation, Value = test },
};
var file = Path.Combine(Path.GetTempPath(), "MausDetailReport.pdf");
report.ExportToPdf(file);
Console.WriteLine($"Report {report.GetType().Name} written to {file}");

static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));

/// <summary>No test of this host is stored, so none is read back from raw data.</summary>
internal sealed class TestsHandedDirectly : IDeserializeTestDetailDataService
{
    public ITestInformation Deserialize(byte[] testRawData, int? testRawDataType, Guid? testRawDataSerializerConfigurationId) =>
        throw new NotSupportedException("This host stores no tests.");
}
