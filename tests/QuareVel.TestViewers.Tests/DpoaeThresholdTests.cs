/*
 * These tests read a DPOAE threshold test from a DeviceImage and check what reaches the shared
 * DP-gram and I/O views. ToDeviceTestInformation converts the test to the JALROVEX model, and the
 * tests compare the ear, the frequency, threshold and result lists, and a null input. The
 * calibration frames and values are checked as two separate fields. The four reports must be found
 * in the order Container.FindReports queries them.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using JalrovexTestResultDetail = QuareVel.JALROVEX.Model.AudiologyTestInformation.JalrovexTestResultDetail;
using QuareVel.TestViewer.DpoaeThreshold.WindowsForms;
using QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The viewer and the reports draw the estimated thresholds into charts, which Mono's charting
/// does not implement: the test record the shared DP-gram and I/O views are handed, and the
/// reports' lookup, are tested instead.
/// </summary>
public class DpoaeThresholdTests
{
    [Fact]
    public void SharedDpoaeViewsGetTheTestWithItsMeasuredValuesAndResultCodes()
    {
        // Two frequencies are given with a matching threshold and result for each, so the lists
        // can be compared position by position after conversion.
        var test = new DeviceImage(0x80AA)
            .Field(UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (int)DeviceEarCode.LeftEar)
            .Field(UniqueFieldNumbers.DpoaeDiagnosticF2Array, DataExchangeDataType.Int32Array, new[] { 2000, 4000 })
            .Field(UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdValues, DataExchangeDataType.Int16Array, new[] { 25, 40 })
            .Field(UniqueFieldNumbers.DpoaeDiagnosticSingleResultList, DataExchangeDataType.Int32Array, new[] { (int)AudiologyTestResultDetail.Pass, (int)AudiologyTestResultDetail.Referred })
            .Read<DpoaeThresholdTestInformation>();

        var deviceTest = test.ToDeviceTestInformation();

        Assert.Equal(QuareVel.JALROVEX.Model.AudiologyTestInformation.DeviceEarCode.LeftEar, deviceTest.Ear);
        Assert.Equal(new[] { 2000, 4000 }, deviceTest.F2ArrayList);
        Assert.Equal(new[] { 25, 40 }, deviceTest.EstimatedThresholdValueList);
        // The result codes cross from AudiologyTestResultDetail to JalrovexTestResultDetail and
        // keep their order.
        Assert.Equal(new[] { JalrovexTestResultDetail.Pass, JalrovexTestResultDetail.Referred }, deviceTest.SingleResultElements);
        // A null test converts to null rather than throwing.
        Assert.Null(((DpoaeThresholdTestInformation)null).ToDeviceTestInformation());
    }

    [Fact]
    public void CalibrationFramesAndValuesAreReadFromTheirOwnFields()
    {
        // The two fields get different values, 5 and 30, so a swap between them would show.
        var test = new DeviceImage(0x80AA)
            .Field(UniqueFieldNumbers.DpoaeDiagnosticCalibrationFrames, DataExchangeDataType.Int32, 5)
            .Field(UniqueFieldNumbers.DpoaeDiagnosticCalibrationValues, DataExchangeDataType.Int32, 30)
            .Read<DpoaeThresholdTestInformation>();

        Assert.Equal(new int?[] { 5, 30 }, new[] { test.CalibrationFrames, test.CalibrationValues });
    }

    [Fact]
    public void ReportsAreFoundAsThePatientReportsAskForThem()
    {
        // The expected order is half page A4, half page Letter, full page A4, full page Letter.
        Assert.Equal(new[] { typeof(DpoaeThresholdDetailReportA4), typeof(DpoaeThresholdDetailReportLetter), typeof(DpoaeThresholdSideBySideReportA4), typeof(DpoaeThresholdSideBySideReportLetter) },
            Container.FindReports(DpoaeThresholdSubReportRegistrationService.RegisterSubReports, DpoaeThresholdTestInformation.TestTypeSignature));
    }
}
