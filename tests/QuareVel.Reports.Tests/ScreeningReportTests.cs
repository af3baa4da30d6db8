/*
 * Tests the screening reports on containers from ScreeningReportsContainer.Create. Most use the
 * default registrations; the pass report adds the AlgoLink ones. Most tests build their parameters
 * with PatientWithTests, which holds one patient with no comments and an array of tests. The tests
 * then export a report or sub-report as text and check its lines. The detail results test instead
 * calls OnBeforePrint through the DetailResults subclass and checks the sections it lays out. The
 * header test reads the view model's rows directly.
 */
using System.IO;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ScreeningReports;
using QuareVel.ScreeningReports.Reports;
using QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide;
using QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultTestDetail;
using QuareVel.ScreeningReports.SubReports.TestDetailsHeader;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.Reports.Tests;

/// <summary>
/// The screening reports for a patient with two ABR screenings, read back from their text
/// export. The detail and side by side reports also print each test's viewer, which is WPF and
/// does not run under Mono; their per-test headers are printed here as those reports print them.
/// </summary>
public class ScreeningReportTests
{
    /// <summary>
    /// Shared by several tests, so no test may change it. Duration is in milliseconds: 125,000 ms
    /// is 125 s, which prints as 02:05.
    /// </summary>
    private static readonly AudiologyTestInformation LeftEarTest = new()
    {
        Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.LeftEar, TestName = "AABR 35 dB",
        TestDate = new DateTime(2024, 3, 4, 10, 0, 0), Duration = 125_000, ELeftEarTestResult = AudiologyTestResult.Pass, UserName = "Examiner",
    };

    /// <summary>
    /// 3,725,000 ms is 3,725 s, that is 1 h 2 min 5 s, which prints as 01:02:05.
    /// </summary>
    private static readonly AudiologyTestInformation RightEarTest = new()
    {
        Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.RightEar, TestName = "AABR 40 dB",
        TestDate = new DateTime(2024, 3, 4, 10, 5, 0), Duration = 3_725_000, ERightEarTestResult = AudiologyTestResult.Refer, UserName = "Second examiner",
    };

    [Fact]
    public void PassReportPrintsThePatientsDemographics()
    {
        // The pass report is only resolved once the AlgoLink report registrations have been added.
        var resolver = ScreeningReportsContainer.Create(DependencyRegistrationScreeningReports.RegisterAlgoLinkReports);
        var report = resolver.Resolve<SinglePatientScreeningPrintReport>();
        report.ReportParameterSet = PatientWithTests(resolver, new[] { LeftEarTest, RightEarTest });

        var text = Export(report);

        Assert.Contains("Lind, Nora", text);
        Assert.Contains("MRN-4711", text);
    }

    [Fact]
    public void BasicReportPrintsARowPerTestWithItsDuration()
    {
        var resolver = ScreeningReportsContainer.Create();
        var report = resolver.Resolve<SinglePatientScreeningResultBasicPrintReport>();
        report.ReportParameterSet = PatientWithTests(resolver, new[] { LeftEarTest, RightEarTest });

        // Each test name contains "AABR", so this keeps exactly one exported line per test.
        var rows = Export(report).Split('\n').Where(line => line.Contains("AABR")).ToList();

        // Durations under an hour show minutes and seconds, longer ones hours as well.
        Assert.Equal(2, rows.Count);
        Assert.Contains("AABR 35 dB", rows[0]);
        // A tab comes before the duration and after it, ahead of the examiner.
        Assert.Contains("\t02:05\tExaminer", rows[0]);
        Assert.Contains("AABR 40 dB", rows[1]);
        Assert.Contains("\t01:02:05\tSecond examiner", rows[1]);
    }

    [Fact]
    public void BasicReportPrintsTheDaysOfATestLastingADayOrLonger()
    {
        var resolver = ScreeningReportsContainer.Create();
        var report = resolver.Resolve<SinglePatientScreeningResultBasicPrintReport>();
        // 90,125,000 ms is 90,125 s, that is 25 h 2 min 5 s, or 1 day and 01:02:05.
        var dayLongTest = new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.LeftEar, TestName = "AABR 35 dB",
            TestDate = new DateTime(2024, 3, 4, 10, 0, 0), Duration = 90_125_000, ELeftEarTestResult = AudiologyTestResult.Pass, UserName = "Examiner",
        };
        report.ReportParameterSet = PatientWithTests(resolver, new[] { dayLongTest });

        var row = Assert.Single(Export(report).Split('\n'), line => line.Contains("AABR"));

        // The day count comes first, followed by a dot and the time of day.
        Assert.Contains("\t1.01:02:05\tExaminer", row);
    }

    [Fact]
    public void SideBySideResultsOfATestOnNeitherEarFinishPrinting()
    {
        var resolver = ScreeningReportsContainer.Create();
        var results = resolver.Resolve<SinglePatientScreeningResultSideBySidePrintSubReport>();
        // A test on no ear with an unknown type signature; the side by side results must still
        // finish exporting.
        var couplerTest = new AudiologyTestInformation { Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.None, TestTypeSignature = Guid.NewGuid(), TestName = "Coupler" };
        var tests = new Dictionary<AudiologyTestInformation[], (IEnumerable<FreeTextComment>, IEnumerable<PredefinedCommentAssociation>)>
        {
            // The key is an array of tests, one group, with no comments.
            [new[] { couplerTest }] = (Enumerable.Empty<FreeTextComment>(), Enumerable.Empty<PredefinedCommentAssociation>()),
        };
        results.ReportParameterSet = new ReportParameterSet { resolver.Resolve<ICreateReportParameterService>().Create(Signatures.ReportParameterAudiologyTestInformationList, tests) };

        // The export runs on another task with a 30 s limit, so the test fails instead of hanging
        // the run if the export never ends.
        Assert.True(Task.Run(() => Export(results)).Wait(TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public void DetailResultsBreakThePageBetweenTestGroupsOnly()
    {
        // The groups' own sections print the WPF viewer, so the sections are laid out, not printed.
        var resolver = ScreeningReportsContainer.Create();
        // Subclass whose only addition is a public way to call OnBeforePrint.
        var results = new DetailResults(resolver);
        var noComments = (Enumerable.Empty<FreeTextComment>(), Enumerable.Empty<PredefinedCommentAssociation>());
        var tests = new Dictionary<AudiologyTestInformation[], (IEnumerable<FreeTextComment>, IEnumerable<PredefinedCommentAssociation>)>
        {
            // Two groups of one test each, so two sections are expected.
            [new[] { LeftEarTest }] = noComments, [new[] { RightEarTest }] = noComments,
        };
        results.ReportParameterSet = new ReportParameterSet { resolver.Resolve<ICreateReportParameterService>().Create(Signatures.ReportParameterAudiologyTestInformationList, tests) };

        // Runs the sub-report's before-print logic without printing, which lays out one sub-band
        // per group.
        results.LayOutSections();

        // The report must have exactly one detail band; its sub-bands are the group sections.
        var sections = results.Bands.OfType<DetailBand>().Single().SubBands;
        // Only the first of the two sections holds a page break, so none follows the last group.
        Assert.Equal(new[] { true, false }, sections.Select(section => section.Controls.OfType<XRPageBreak>().Any()));
    }

    [Fact]
    public void DetailHeaderOfABinauralTestShowsTheBothEarsRecord()
    {
        // The header's layout file is not in the repository, so its view model is read directly.
        var resolver = ScreeningReportsContainer.Create();
        // The header's view model, resolved and fed the same parameters the header would get.
        var header = resolver.Resolve<TestDetailsHeaderSubReportViewModel>();
        // Its test name is a single space, and the expected "-" shows that this counts as no
        // protocol name.
        var bothEars = new AudiologyTestInformation { Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.BothEars, TestName = " ", UserName = "Third examiner" };

        // Three records: a left-ear test, the both ears test, and a right-ear test.
        header.Initialize(PatientWithTests(resolver, new[] { LeftEarTest, bothEars, RightEarTest }));

        // The both ears record stands for the pair; it has no protocol name, so "-" is shown.
        var row = Assert.Single(header.ReportData);
        Assert.Equal("-", row.Protocol);
        Assert.Equal("Third examiner", row.Examiner);
    }

    [Fact]
    public void SideBySideHeaderPrintsDateAndExaminerOfADeviceTest()
    {
        var resolver = ScreeningReportsContainer.Create();
        var header = resolver.Resolve<SideBySideTestDetailsHeaderPrintSubReport>();
        // A left-ear AABR test whose raw data is one device record in size and carries the Algo3i
        // serializer id with test details.
        var algo3iTest = new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.LeftEar, TestName = "AABR 35 dB", UserName = "Examiner",
            TestDate = new DateTime(2024, 3, 4, 10, 0, 0), TestTypeSignature = TestTypeSignatures.Algo3IAabr,
            TestRawData = new byte[QuareVel.Algo3i.Algo3IConstants.DeviceDataRecordSize], TestRawDataSerializerId = Signatures.SerializerAlgo3iDataWithTestDetails,
        };
        header.ReportParameterSet = PatientWithTests(resolver, new[] { algo3iTest });

        var text = Export(header);

        // The date is formatted with the installed UI culture and followed by " - " and the
        // examiner.
        Assert.Contains($"{algo3iTest.TestDate.ToString(System.Globalization.CultureInfo.InstalledUICulture)} - Examiner", text);
    }

    [Fact]
    public void SideBySideHeaderOfATestFromAnUninstalledDevicePrintsNoDetails()
    {
        var resolver = ScreeningReportsContainer.Create();
        var header = resolver.Resolve<SideBySideTestDetailsHeaderPrintSubReport>();
        // The test holds data of a device whose reader is not installed, so its details cannot be read.
        var otherDeviceTest = new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), ETestType = TestType.AbrScreening, ETestObject = TestObject.LeftEar, TestName = "AABR 35 dB", UserName = "Examiner",
            TestDate = new DateTime(2024, 3, 4, 10, 0, 0), TestRawData = new byte[16], TestRawDataSerializerId = Guid.NewGuid(),
        };
        header.ReportParameterSet = PatientWithTests(resolver, new[] { otherDeviceTest });

        // Neither the examiner nor any other detail of the test may appear.
        Assert.DoesNotContain("Examiner", Export(header));
    }

    /// <summary>
    /// Shared by most tests here. The patient parameter is a tuple of the patient and empty comment
    /// lists, and the tests are passed as an array.
    /// </summary>
    private static ReportParameterSet PatientWithTests(ITypeResolverService resolver, AudiologyTestInformation[] tests)
    {
        var parameters = resolver.Resolve<ICreateReportParameterService>();
        var patient = new DtoPatientInformation
        {
            Patient = new Patient { Id = Guid.NewGuid(), PatientRecordNumber = "MRN-4711" },
            PatientContact = new Contact { Id = Guid.NewGuid(), Forename1 = "Nora", Surname = "Lind", DateOfBirth = new DateTime(2024, 3, 1) },
        };
        // Both parameters come from the container's factory, just as the print command builds
        // them.
        return new ReportParameterSet
        {
            parameters.Create(Signatures.ReportParameterPatients, (patient, (Enumerable.Empty<FreeTextComment>(), Enumerable.Empty<PredefinedCommentAssociation>()))),
            parameters.Create(Signatures.ReportParameterAudiologyTestInformationList, tests),
        };
    }

    /// <summary>
    /// Resolves the services the base constructor needs from the test's own container.
    /// </summary>
    private sealed class DetailResults(ITypeResolverService resolver) : SinglePatientScreeningResultTestDetailSubReport(
        resolver.Resolve<ISetupReportService>(), resolver, resolver.Resolve<ICreateReportParameterService>())
    {
        /// <summary>
        /// OnBeforePrint is protected, so this subclass calls it with a fresh PrintEventArgs.
        /// </summary>
        public void LayOutSections() => OnBeforePrint(new System.Drawing.Printing.PrintEventArgs());
    }

    /// <summary>
    /// Exports as text into memory and decodes the bytes as UTF-8, the same way
    /// MainReportTests.Export does.
    /// </summary>
    private static string Export(XtraReport report)
    {
        var text = new MemoryStream();
        report.ExportToText(text);
        return System.Text.Encoding.UTF8.GetString(text.ToArray());
    }
}
