using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.TestViewer.Etf.WindowsForms;
using QuareVel.TestViewer.Etf.WindowsForms.Report;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The viewer and the reports draw the trace into a chart, which Mono's charting does not
/// implement: the trace they draw and the reports' lookup are tested instead.
/// </summary>
public class EtfTests
{
    /// <summary>
    /// A left-ear ETF test of three samples; the middle one has no pressure. With the conversion
    /// constants M = 0 and N = 1000 a measured 100 + 0i gives an admittance of 10.
    /// </summary>
    private static EtfTestInformation LeftEarTest() =>
        new DeviceImage(0x80C3, DataExchangeDataType.Int32)
            .Field(UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (int)DeviceEarCode.LeftEar)
            .Field(UniqueFieldNumbers.TympTracedaPa, DataExchangeDataType.Int16Array, new[] { -100, short.MaxValue, 100 })
            .Field(UniqueFieldNumbers.TympTraceRe, DataExchangeDataType.Int16Array, new[] { 100, 100, 50 })
            .Field(UniqueFieldNumbers.TympTraceIm, DataExchangeDataType.Int16Array, new[] { 0, 0, 0 })
            .Field(UniqueFieldNumbers.TympConversionConstants, DataExchangeDataType.UInt8Array,
                new byte[4].Concat(BitConverter.GetBytes(0f)).Concat(BitConverter.GetBytes(0f)).Concat(BitConverter.GetBytes(1000f)).Concat(BitConverter.GetBytes(0f)).ToArray())
            .Read<EtfTestInformation>();

    [Fact]
    public void TraceGivesTheAdmittanceOverThePressureAndBreaksWhereNoPressureWasMeasured()
    {
        var trace = EtfChartHelper.GetTrace(LeftEarTest());

        Assert.Equal(new (double, double)?[] { (-100d, 10d), null, (100d, 20d) }, trace);
    }

    [Fact]
    public void ReportsAreFoundAsThePatientReportsAskForThem()
    {
        Assert.Equal(new[] { typeof(EtfDetailReportA4), typeof(EtfDetailReportLetter), typeof(EtfSideBySideReportA4), typeof(EtfSideBySideReportLetter) },
            Container.FindReports(EtfSubReportRegistrationService.RegisterSubReports, EtfTestInformation.TestTypeSignature));
    }
}
