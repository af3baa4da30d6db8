/*
 * Converts a tympanometry record for a eustachian tube function test on an intact ear drum into
 * the Noah XML test type. The method checks the input and its record type code, then reads the
 * parsed traces and settings through extension methods. It fills the measurement conditions, the
 * peak pressure and an optional canal volume. It then splits the pressure trace into up to three
 * admittance curves, cutting wherever the value 32767 appears. Errors inside the conversion are
 * logged and rethrown, while the argument and type checks throw before any logging.
 */
using System;
using System.Linq;
using QuareVel.AudiologyTestManagement.Extensions.Tymp;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml
{
    /// <inheritdoc />
    public class NoahEtfNonPerforatedRecordConverterService : INoahEtfNonPerforatedRecordConverterService
    {
        /// <summary>
        /// One static logger in the data exchange category, shared by all instances.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <inheritdoc />
        public EustachianTubeFunctionIntactEarDrumTest ConvertTest(
            QuareVel.AudiologyTestManagement.Model.Tymp.TympTestInformation etfNonPerforatedTestInformation)
        {
            if (etfNonPerforatedTestInformation == null)
                throw new ArgumentNullException(nameof(etfNonPerforatedTestInformation));

            // Both sides are cast to int so the two enum types can be compared. Any other tymp
            // record is rejected before parsing, and because this check sits outside the try
            // block, the rejection is not logged.
            if ((int) etfNonPerforatedTestInformation.TestTypeCode != (int) FlashDataRecordIdentifiers.EtfNonPerforatedRecord)
            {
                throw new InvalidOperationException(
                    $"ETF Non-Perforated test has a type code mismatch (actual {etfNonPerforatedTestInformation.TestTypeCode} / expected {(int) FlashDataRecordIdentifiers.EtfNonPerforatedRecord})");
            }

            try
            {
                var tympTrace = etfNonPerforatedTestInformation.GetTympTraces();
                var settings = etfNonPerforatedTestInformation.GetSettingsParsed();

                // The curve array always has three slots, and slots without a segment stay null;
                // with no marker, only slot 0 is set. A sweep speed of 32000 is written as 600,
                // and every other setting is passed through as its own text. Pressure holds the
                // single peak value.
                var etf = new EustachianTubeFunctionIntactEarDrumTest
                {
                    AdmittanceCurve = new AdmittanceCurve_Type[3],
                    MeasurementCondition = new TympanogramMeasurementConditions_Type
                    {
                        SweepSpeed =
                            settings.DaPaPerSec == 32000
                                ? 600.ToString()
                                : settings.DaPaPerSec.ToString(),
                        RecordMode = RecordingMode_Type.NonCompensated,
                        ProbeFrequency = new TympanogramMeasurementConditions_TypeProbeFrequency
                        {
                            Item = settings.ToneFreq.ToString()
                        }
                    },
                    Pressure = new[] {etfNonPerforatedTestInformation.PeakdaPa.ToString()}
                };

                // When ECV has no value, CanalVolume stays unset, so the element is omitted rather
                // than written as zero.
                if (etfNonPerforatedTestInformation.ECV.HasValue)
                {
                    etf.CanalVolume = new Admittance_Type
                    {
                        Item = new Admittance_TypeCalculated
                        {
                            AdmittanceValueCalculated = new AdmittanceValueCalculated_Type
                            {
                                Y = Convert.ToDecimal(etfNonPerforatedTestInformation.ECV.Value)
                            },
                            CalculatedAdmittanceUnit = new AdmittanceUnitCalculated_Type
                            {
                                YUnit = Unit_Type.MilliLiter
                            }
                        }
                    };
                }

                // Collects the indices of the 32767 entries, which separate the segments; markers
                // at positions 4 and 9 give {4, 9}.
                var notFixedP = etfNonPerforatedTestInformation.TracedaPaList
                    .Select((b, i) => b == 32767 ? i : -1)
                    .Where(i => i != -1)
                    .ToArray();

                var lengths = new int[3];
                // Each segment's count is worked out ahead so its points array fits exactly. With
                // 15 values and markers at 4 and 9, the counts are 4 (indices 0–3), 4 (indices
                // 5–8) and 5.
                switch (notFixedP.Length)
                {
                    case 2:
                        lengths[0] = notFixedP[0];
                        lengths[1] = notFixedP[1] - notFixedP[0] - 1;
                        // This count leaves out the marker at notFixedP[1]. With 15 values and a
                        // marker at 9 it gives 5, the number of points that follow the marker.
                        lengths[2] = etfNonPerforatedTestInformation.TracedaPaList.Length - notFixedP[1] - 1;
                        break;
                    case 1:
                        lengths[0] = notFixedP[0];
                        // This count also leaves out the marker itself, so every slot of the
                        // second curve is filled.
                        lengths[1] = etfNonPerforatedTestInformation.TracedaPaList.Length - notFixedP[0] - 1;
                        break;
                    default:
                        // With no marker, a single curve takes every value in the list.
                        lengths[0] = etfNonPerforatedTestInformation.TracedaPaList.Length;
                        break;
                }

                var j = 0;
                // i runs to one past the marker count, which yields one curve per segment.
                for (var i = 0; i <= notFixedP.Length; i++)
                {
                    var k = 0;
                    var breakPressure = new AdmittanceValuePointMeasured_Type[lengths[i]];
                    // Copies points until the next marker or the end of the list. TraceB and
                    // TraceG are read at the same index j, so they must line up with TracedaPaList
                    // entry for entry.
                    while (j < etfNonPerforatedTestInformation.TracedaPaList.Length &&
                           etfNonPerforatedTestInformation.TracedaPaList[j] != 32767)
                    {
                        breakPressure[k] = new AdmittanceValuePointMeasured_Type
                        {
                            B = Convert.ToDecimal(tympTrace.TraceB[j]),
                            G = Convert.ToDecimal(tympTrace.TraceG[j]),
                            Pressure = etfNonPerforatedTestInformation.TracedaPaList[j].ToString()
                        };

                        ++k;
                        ++j;
                    }

                    // Steps over the marker so the next segment starts just after it; after the
                    // last segment, j only moves past the end, which the while guard tolerates.
                    j++;

                    etf.AdmittanceCurve[i] = new AdmittanceCurve_Type
                    {
                        Item = new AdmittanceCurve_TypeMeasured
                        {
                            MeasuredAdmittanceUnit = new AdmittanceUnitMeasured_Type
                            {
                                BUnit = Unit_Type.MilliLiter,
                                GUnit = Unit_Type.MilliLiter
                            },
                            MeasuredAdmittancePoints = breakPressure
                        }
                    };
                }

                return etf;
            }
            catch (Exception e)
            {
                // The bare throw keeps the original stack trace after the failure is logged.
                Logger.Error(e, $"Failure while converting ETF-non-perforated data to Noah!");
                throw;
            }
        }
    }
}
