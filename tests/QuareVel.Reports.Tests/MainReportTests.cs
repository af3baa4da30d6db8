/*
 * Tests the patient detail and side by side reports, the screening results report of the print
 * command and the report menu, each on a fresh container from Container(). Most tests hand a
 * report a parameter set from ForPatient, which holds one patient and a dictionary of selected
 * tests keyed by AudiologyTestInformation. They then export the report as text or PDF and check
 * the printed patient, or walk the nested sub-reports the export created. One test puts a probe in
 * place of the sub-report creation service and records the parameters that each sub-report
 * receives. Another test sets the thread culture and restores it afterwards.
 */
using System.IO;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Model.Extensions;
using QuareVel.PatientManagement.Model;
using QuareVel.Reports.MainReports.PatientDetailReport;
using QuareVel.Reports.MainReports.PatientTestsSideBySide;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TestViewer.Maus.WindowsForms;
using QuareVel.TestViewer.Maus.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using IJalrovexTestInformation = QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation;
using JalrovexMausTest = QuareVel.JALROVEX.Model.AudiologyTestInformation.Maus.MausTestInformation;
using MausTest = QuareVel.AudiologyTestManagement.Model.Maus.MausTestInformation;

namespace QuareVel.Reports.Tests;

/// <summary>
/// The patient reports (detail and side by side), registered as the application's
/// bootstrap registers them, with the MAUS viewer's sub-reports standing for a test's detail.
/// </summary>
public class MainReportTests
{
    /// <summary>
    /// Each call builds its own resolver through ScreeningReportsContainer.Create, adding the
    /// patient report, JALROVEX, resource and MAUS viewer registrations in this order inside the
    /// registration callback.
    /// </summary>
    private static ITypeResolverService Container()
    {
        // The resolver is kept so that the MAUS sub-reports can be registered on it once
        // registration has finished.
        var resolver = ScreeningReportsContainer.Create(registration =>
        {
            DependencyRegistrationPathReports.RegisterServices(registration);
            QuareVel.JALROVEX.Services.DependencyRegistrationAsagServices.RegisterServices(registration);
            // As the bootstrap registers the resources that the patient demographics translate with.
            registration.TryRegisterTypeWithParametersAsSingleton<IProvideResourceManagerService, ResourceManagerProviderService>(new[]
            {
                TypeRegistrationParameter.Create("resourceManagers", new[] { ProfilePermissionResources.ResourceManager, AsagModelExtensionResources.ResourceManager }),
            });
            // Registers the MAUS viewer's test reports. Their sub-report entries are only added
            // after Create returns.
            DependencyRegistrationMausViewerWindowsForms.RegisterTestReports(registration);
        });
        // The sub-report registration service is resolved from the finished container, so this
        // step has to follow Create and cannot run inside the callback.
        MausSubReportRegistrationService.RegisterSubReports(resolver.Resolve<IProvideSubReportRegistrationService>());
        return resolver;
    }

    /// <summary>A MAUS test of the youngest age group with 17 syllable sequences.</summary>
    private static MausTest Maus() => new() { Id = Guid.NewGuid(), AgeRef = 0, PointList = Enumerable.Range(0, 89).Select(i => i < 17 ? 1 : 0).ToArray() };

    /// <summary>
    /// Builds the key that a selected MAUS test is filed under. The ear and the test type signature
    /// vary per test, and day sets the test date in March 2024, so keys of one test type differ in
    /// date as well as in id.
    /// </summary>
    private static AudiologyTestInformation Key(TestObject ear, Guid testTypeSignature, int day = 4) => new()
    {
        Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), ETestType = TestType.Maus, ETestObject = ear, TestTypeSignature = testTypeSignature,
        TestDate = new DateTime(2024, 3, day), TestName = "MAUS",
    };

    /// <summary>
    /// The tests value is typed object because the detail tests pass ITestInformation values and
    /// the side by side tests pass IJalrovexTestInformation values. The report reads both
    /// parameters by signature.
    /// </summary>
    private static ReportParameterSet ForPatient(object tests) => new()
    {
        new ReportParameter
        {
            // Provides the name and record number ("Lind, Nora", "MRN-4711") that the tests look
            // for in the export.
            Name = Signatures.ReportParameterPatient,
            Value = new DtoPatientInformation
            {
                Patient = new Patient { Id = Guid.NewGuid(), PatientRecordNumber = "MRN-4711" },
                PatientContact = new Contact { Id = Guid.NewGuid(), Forename1 = "Nora", Surname = "Lind", DateOfBirth = new DateTime(2024, 3, 1) },
            }
        },
        new ReportParameter { Name = Signatures.ReportParameterSelectedAudiologyTestDictionary, Value = tests },
    };

    /// <summary>
    /// Exports the report as text into memory and decodes the bytes as UTF-8. The export also runs
    /// the report, and the tests inspect the sub-reports only after calling it.
    /// </summary>
    private static string Export(XtraReport report)
    {
        var text = new MemoryStream();
        report.ExportToText(text);
        return System.Text.Encoding.UTF8.GetString(text.ToArray());
    }

    /// <summary>The sub-reports of a report and, through them, of the reports they hold.</summary>
    private static IEnumerable<XRSubreport> SubReports(XtraReport report) =>
        report.AllControls<XRSubreport>().SelectMany(sub => new[] { sub }.Concat(sub.ReportSource is null ? Enumerable.Empty<XRSubreport>() : SubReports(sub.ReportSource)));

    /// <summary>
    /// One right-ear MAUS test, checked on the printed page and in the nested MAUS detail
    /// sub-report.
    /// </summary>
    [Fact]
    public void DetailReportPrintsThePatientAndTheResultsOfEachSelectedTest()
    {
        var report = Container().Resolve<PatientDetailReportA4>();
        report.ReportParameterSet = ForPatient(new Dictionary<AudiologyTestInformation, ITestInformation> { [Key(TestObject.RightEar, Signatures.TestMaus)] = Maus() });

        var text = Export(report);

        Assert.Contains("Lind, Nora", text);
        Assert.Contains("MRN-4711", text);
        // Searches the sub-reports at every depth, so the MAUS detail layout must appear exactly
        // once anywhere in the tree.
        var mausReport = Assert.Single(SubReports(report).Select(s => s.ReportSource).OfType<MausDetailReportA4>());
        // Maus() sets the first 17 of the 89 point-list entries to 1 and the rest to 0, so the
        // first result label must read 17.
        Assert.Equal("17", mausReport.AllControls<XRLabel>().Single(label => label.Name == "label_result0").Text);
    }

    [Fact]
    public void DetailReportOnLetterPaperTakesTheLetterLayoutOfEachTestAndSkipsTestsWithoutOne()
    {
        // The SUN test's key comes first, but only the MAUS test should produce a sub-report.
        var report = Container().Resolve<PatientDetailReportLetter>();
        // No report of the SUN viewer is registered here.
        report.ReportParameterSet = ForPatient(new Dictionary<AudiologyTestInformation, ITestInformation>
        {
            [Key(TestObject.LeftEar, Signatures.TestSun)] = new QuareVel.AudiologyTestManagement.Model.Sun.SunTestInformation(),
            [Key(TestObject.LeftEar, Signatures.TestMaus)] = Maus(),
        });

        // The exported text is not needed; the call only makes the report build its sub-reports.
        Export(report);

        Assert.Single(SubReports(report).Select(s => s.ReportSource).OfType<MausDetailReportLetter>());
        // An A4 MAUS layout must not slip in alongside the Letter one.
        Assert.Empty(SubReports(report).Select(s => s.ReportSource).OfType<MausDetailReportA4>());
    }

    [Fact]
    public void SideBySideReportPutsRightEarTestsLeftLeftEarTestsRightAndBothEarsTestsInTheMiddleBelowThem()
    {
        // Three MAUS tests, one per ear setting, dated the 5th, 4th and 3rd.
        var report = Container().Resolve<PatientTestsSideBySideReportA4>();
        report.ReportParameterSet = ForPatient(new Dictionary<AudiologyTestInformation, IJalrovexTestInformation>
        {
            [Key(TestObject.RightEar, Signatures.TestMaus, day: 5)] = new JalrovexMausTest(),
            [Key(TestObject.LeftEar, Signatures.TestMaus, day: 4)] = new JalrovexMausTest(),
            [Key(TestObject.BothEars, Signatures.TestMaus, day: 3)] = new JalrovexMausTest(),
        });

        var text = Export(report);

        Assert.Contains("Lind, Nora", text);
        // Records the position of each MAUS side by side sub-report, in the order SubReports walks
        // them.
        var placed = SubReports(report).Where(s => s.ReportSource is MausSideBySideReportA4).Select(s => (s.LeftF, s.TopF)).ToList();
        // A4 columns are 350 wide: the right-hand column starts at 357, a both ears test at 175.
        Assert.Equal(new[] { (0f, 0f), (357f, 0f), (175f, 50f) }, placed);
    }

    /// <summary>A test's side by side sub-report that keeps the parameters it was handed.</summary>
    private sealed class ProbeReport : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Set from the detail report signature of the sub-report information, so the test can pick
        /// out the ASSR probes.
        /// </summary>
        public Guid? Signature { get; init; }
        /// <summary>
        /// Filled in by the creation service after it creates the sub-report.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }
    }

    /// <summary>
    /// Stands in for the sub-report creation service. Each TryCreate makes a ProbeReport, appends
    /// it to made in creation order and returns true.
    /// </summary>
    private sealed class ProbeSubReports(List<ProbeReport> made) : IProvideSubReportCreationService
    {
        public bool TryCreate<T>(QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation information, out T reportInstance) where T : class
        {
            var report = new ProbeReport { Signature = information.DetailReportSignature };
            made.Add(report);
            reportInstance = report as T;
            return true;
        }
    }

    [Fact]
    public void SideBySideTestsPrintTheAssrLegendBelowTheLastAssrTestAlsoAfterAnotherTestType()
    {
        var made = new List<ProbeReport>();
        // The service is built directly with the probe, so no real sub-report is made, while
        // parameters still come from the container's factory.
        var service = new QuareVel.Reports.Services.XtraSideBySidePatientTestsReportCreationService(new ProbeSubReports(made), Container().Resolve<ICreateReportParameterService>());

        // All four values are MAUS test objects; only the key's TestTypeSignature marks the last
        // two as ASSR tests, which follow the MAUS pair.
        service.Append(new XtraReport(), new Dictionary<AudiologyTestInformation, IJalrovexTestInformation>
        {
            [Key(TestObject.RightEar, Signatures.TestMaus, day: 5)] = new JalrovexMausTest(),
            [Key(TestObject.LeftEar, Signatures.TestMaus, day: 4)] = new JalrovexMausTest(),
            [Key(TestObject.RightEar, Signatures.TestAssr, day: 5)] = new JalrovexMausTest(),
            [Key(TestObject.LeftEar, Signatures.TestAssr, day: 4)] = new JalrovexMausTest(),
        }, ReportPaperFormat.A4);

        // Takes the print-legend flag that each ASSR probe received, in creation order.
        var legends = made.Where(report => report.Signature == Signatures.TestAssr)
            .Select(report => report.ReportParameterSet.Single(parameter => parameter.Name == Signatures.ReportParameterPrintLegend).Value);
        // Only the last ASSR test gets the legend, even though MAUS tests come before the ASSR
        // pair.
        Assert.Equal(new object[] { false, true }, legends);
    }

    [Fact]
    public void SideBySideReportWithoutSelectedTestsPrintsNothing()
    {
        // An empty test dictionary, with the same patient as the other tests.
        var report = Container().Resolve<PatientTestsSideBySideReportA4>();
        report.ReportParameterSet = ForPatient(new Dictionary<AudiologyTestInformation, IJalrovexTestInformation>());

        // With no test selected, not even the patient header is printed.
        Assert.DoesNotContain("Lind, Nora", Export(report));
        Assert.Empty(SubReports(report));
    }

    /// <summary>
    /// Uses the same parameters the print command hands to the print preview, then reads the PDF
    /// back with PdfPig.
    /// </summary>
    [Fact]
    public void ScreeningResultsReportOfThePrintCommandExportsToPdfUnderTheSystemLanguage()
    {
        var resolver = Container();
        var parameters = resolver.Resolve<ICreateReportParameterService>();
        // Picks the basic screening result entry from the menu, which serves both patients below.
        var information = resolver.Resolve<IProvideAvailableApplicationReportsService>().Get().First(r => r.Id == Signatures.PatientHearingScreeningResultBasicReport);
        // Saved because CurrentCulture belongs to the thread and would otherwise stay changed for
        // the tests that run after this one.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // The culture that the program's set-up takes from the system language that init stores ("en", a neutral culture).
        System.Globalization.CultureInfo.CurrentCulture = new(resolver.Resolve<ILoadConfigurationService<CommonSystemConfiguration>>().Load().SystemLanguage);
        try
        {
            // Two patients with different surnames and protocols go through the same resolver and
            // report information, one after the other.
            foreach (var (surname, testName) in new[] { ("Lind", "AABR 35 dB"), ("Berg", "AABR 40 dB") })
            {
                var patient = new DtoPatientInformation
                {
                    Patient = new Patient { Id = Guid.NewGuid(), PatientRecordNumber = $"MRN-{surname}" },
                    PatientContact = new Contact { Id = Guid.NewGuid(), Forename1 = "Nora", Surname = surname, DateOfBirth = new DateTime(2024, 3, 1) },
                };
                // A left-ear AABR screening that passed. Its name is checked in the PDF text.
                var test = new AudiologyTestInformation { Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.LeftEar, TestName = testName, TestDate = new DateTime(2024, 3, 4), ELeftEarTestResult = AudiologyTestResult.Pass };
                // As the patient module's print command hands them to the print preview.
                using var report = resolver.Resolve<IProvideReportCreationService>().TryCreate<XtraReport>(new ReportParameterSet
                {
                    parameters.Create(Signatures.ReportParameterReportInformation, information),
                    parameters.Create(Signatures.ReportParameterPatients, (patient, (Enumerable.Empty<FreeTextComment>(), Enumerable.Empty<PredefinedCommentAssociation>()))),
                    parameters.Create(Signatures.ReportParameterAudiologyTestInformationList, new List<AudiologyTestInformation> { test }),
                });
                // ExportToPdf writes into this stream; its bytes are then opened as a document.
                var pdf = new MemoryStream();
                report.ExportToPdf(pdf);

                // Joins the text of all pages, so a name printed on any page is found.
                using var document = UglyToad.PdfPig.PdfDocument.Open(pdf.ToArray());
                var text = string.Join("\n", document.GetPages().Select(page => page.Text));
                Assert.Contains($"{surname}, Nora", text);
                Assert.Contains(testName, text);
            }
        }
        finally
        {
            // Restores the culture even when an assertion above fails.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ReportMenuListsOnlyTheReportsOfTheConfiguredPaperFormat()
    {
        // The menu as the available-reports service lists it from the stored configuration.
        var reports = Container().Resolve<IProvideAvailableApplicationReportsService>().Get().ToList();

        // The stored report configuration has paper format 0, A4.
        Assert.NotEmpty(reports);
        // Every listed report has the A4 format; a Letter report would fail this assertion.
        Assert.All(reports, report => Assert.Equal(ReportPaperFormat.A4, report.PaperFormat));
    }

    [Fact]
    public void DetailReportOfferedForLetterPaperIsTheLetterLayout()
    {
        // Both detail layouts are resolved as report providers, and their offers are put together.
        var resolver = Container();
        var providers = new IProvideReportService[] { resolver.Resolve<PatientDetailReportA4>(), resolver.Resolve<PatientDetailReportLetter>() };

        // Of all the offers from the two providers, keeps those for Letter paper.
        var letterReports = providers.SelectMany(provider => provider.Get()).Where(report => report.PaperFormat == ReportPaperFormat.Letter);

        // Exactly one Letter offer must exist, and it must name the Letter layout type.
        Assert.Equal(typeof(PatientDetailReportLetter), Assert.Single(letterReports).Type);
    }
}
