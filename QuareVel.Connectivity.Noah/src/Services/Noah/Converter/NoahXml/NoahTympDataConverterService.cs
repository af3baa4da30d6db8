/*
 * Converts a tympanogram record into a Noah tympanogram test with canal volume, peak values,
 * gradient, result type, measurement conditions and one admittance curve. After the null and
 * type-code checks, it reads the traces and parsed settings once and uses them throughout. The
 * probe tone chooses a single unit that all admittance values share. Peak-dependent fields are
 * written only when the peak status is set, while the conditions and curve are written regardless
 * of it. Any failure after the checks is logged and rethrown, so no partly filled test is
 * returned.
 */
using System;
using QuareVel.AudiologyTestManagement.Extensions.Tymp;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Tymp;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml
{
    /// <inheritdoc />
    public class NoahTympDataConverterService : INoahTympDataConverterService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// ETF non-perforated records use the same input type, but they fail the type check here
        /// and must go through their own converter.
        /// </summary>
        public TympanogramTest_Type ConvertTest(
            QuareVel.AudiologyTestManagement.Model.Tymp.TympTestInformation tympTestInformation)
        {
            if (tympTestInformation == null)
                throw new ArgumentNullException(nameof(tympTestInformation));

            // The type code is compared as an int with the tymp record identifier before any trace
            // is read.
            if ((int) tympTestInformation.TestTypeCode != (int) FlashDataRecordIdentifiers.TympRecord)
            {
                throw new InvalidOperationException(
                    $"Tymp test has a type code mismatch (actual {tympTestInformation.TestTypeCode} / expected {(int)FlashDataRecordIdentifiers.TympRecord})");
            }

            // Created before the try block so that the fields set below build up on one object,
            // which is returned only if every step succeeds.
            var tymp = new TympanogramTest_Type();

            try
            {
                var tympTrace = tympTestInformation.GetTympTraces();
                // The parsed settings feed the unit choice, the result flag and the measurement
                // conditions.
                var settings = tympTestInformation.GetSettingsParsed();
                // Probe tones above 226 are reported in millimho and 226 or below in millilitres.
                // This unit applies to canal volume, static admittance and the curve.
                var unit = settings.ToneFreq > 226
                    ? Unit_Type.MilliMho
                    : Unit_Type.MilliLiter;

                // Canal volume is written whenever an ECV value exists, even without a valid peak.
                // A 1000 tone gives millimho and a 226 tone gives millilitres.
                if (tympTestInformation.ECV.HasValue)
                {
                    tymp.CanalVolume = new Admittance_Type
                    {
                        Item = new Admittance_TypeCalculated
                        {
                            AdmittanceValueCalculated = new AdmittanceValueCalculated_Type
                            {
                                Y = Convert.ToDecimal(tympTestInformation.ECV.Value)
                            },
                            CalculatedAdmittanceUnit = new AdmittanceUnitCalculated_Type
                            {
                                YUnit = unit
                            }
                        }
                    };
                }

                var tympType = String.Empty;
                // Pressure, static admittance, maximum admittance, gradient and result are filled
                // in only when a peak was found. Without a peak only the conditions and the curve
                // are written.
                if (tympTestInformation.IsStatusSet(TympStateType.PeakValid))
                {
                    // PeakdaPa is nullable, so a null peak interpolates to an empty string here.
                    tymp.Pressure = $"{tympTestInformation.PeakdaPa}";

                    // Static admittance needs both a set peak status and a Peakml value.
                    if (tympTestInformation.Peakml.HasValue)
                    {
                        tymp.StaticAdmittance = new StaticAdmittance_Type
                        {
                            StaticAdmittanceValue = new AdmittanceValue_Type
                            {
                                Item = new AdmittanceValueCalculated_Type
                                {
                                    Y = Convert.ToDecimal(tympTestInformation.Peakml.Value)
                                }
                            },
                            StaticAdmittanceUnit = new AdmittanceUnit_Type
                            {
                                Item = new AdmittanceUnitCalculated_Type
                                {
                                    YUnit = unit
                                }
                            }
                        };
                    }

                    if (tympTestInformation.TracedaPaList != null &&
                        tympTestInformation.PeakdaPa.HasValue)
                    {
                        // IndexOf boxes the nullable peak and looks for an equal entry. If the
                        // peak pressure is not in the trace it returns -1, and the trace lookup
                        // below throws, which is then logged and rethrown.
                        var maxAdmToneIndex = Array.IndexOf(tympTestInformation.TracedaPaList, tympTestInformation.PeakdaPa);
                        // For example, a peak of -20 found at index 7 of the pressure list takes B
                        // and G from index 7 of the traces.
                        tymp.MaximumAdmittance = new Admittance_Type
                        {
                            Item = new Admittance_TypeMeasured
                            {
                                AdmittancePointMeasured = new AdmittanceValueMeasured_Type
                                {
                                    B = Convert.ToDecimal(tympTrace.TraceB[maxAdmToneIndex]),
                                    G = Convert.ToDecimal(tympTrace.TraceG[maxAdmToneIndex])
                                },
                                AdmittanceUnitMeasured = new AdmittanceUnitMeasured_Type
                                {
                                    BUnit = unit,
                                    GUnit = unit
                                }
                            }
                        };
                    }

                    if (tympTestInformation.TympTw.HasValue)
                    {
                        // A gradient is written only when a TympTw value exists and the gradient
                        // status bit is set. Its unit is daPa.
                        if (tympTestInformation.IsStatusSet(TympStateType.TwValid))
                        {
                            tymp.Gradient = new Gradient_Type
                            {
                                GradientValue = new AdmittanceValue_Type
                                {
                                    Item = new AdmittanceValueCalculated_Type
                                    {
                                        Y = Convert.ToDecimal(tympTestInformation.TympTw.Value)
                                    }
                                },
                                GradientUnit = new AdmittanceUnit_Type
                                {
                                    Item = new AdmittanceUnitCalculated_Type
                                    {
                                        YUnit = Unit_Type.DekaPascal
                                    }
                                }
                            };
                        }
                    }

                    tympType = tympTestInformation.GetTympType();
                    // The result is flagged as present only at a 226 probe tone with a known type.
                    // A type outside the listed cases leaves Result at its default while still
                    // marking it as specified.
                    tymp.ResultSpecified = !String.IsNullOrEmpty(tympType) && settings.ToneFreq == 226;
                    // Matching is case-sensitive, so "As" maps to AS while "AS" hits no case. A
                    // type of "B" at a 1000 tone still sets Result to B, but ResultSpecified stays
                    // false.
                    switch (tympType)
                    {
                        case "A":
                            tymp.Result = TympanogramResult_Type.A;
                            break;
                        case "As":
                            tymp.Result = TympanogramResult_Type.AS;
                            break;
                        case "Ad":
                            tymp.Result = TympanogramResult_Type.AD;
                            break;
                        case "B":
                            tymp.Result = TympanogramResult_Type.B;
                            break;
                        case "C":
                            tymp.Result = TympanogramResult_Type.C;
                            break;
                    }
                }

                // A sweep-speed value of 32000 is written as 600, and any other value is copied as
                // text, so 200 gives "200". The probe frequency is the tone frequency as text.
                tymp.MeasurementCondition = new TympanogramMeasurementConditions_Type
                {
                    SweepSpeed = settings.DaPaPerSec == 32000
                        ? 600.ToString()
                        : settings.DaPaPerSec.ToString(),
                    RecordMode = RecordingMode_Type.NonCompensated,
                    ProbeFrequency = new TympanogramMeasurementConditions_TypeProbeFrequency
                    {
                        Item = settings.ToneFreq.ToString()
                    }
                };

                // Without a pressure list no curve is written. When a list exists, TraceB and
                // TraceG must be at least as long as it.
                if (tympTestInformation.TracedaPaList != null)
                {
                    // Each pressure value gets one point, with TraceB and TraceG read at the same
                    // index. Unlike the ETF non-perforated converter, a 32767 value gets no
                    // special treatment and is written as an ordinary point.
                    var breakPressure = new AdmittanceValuePointMeasured_Type[tympTestInformation.TracedaPaList.Length];
                    for (var i = 0; i < tympTestInformation.TracedaPaList.Length; i++)
                    {
                        breakPressure[i] = new AdmittanceValuePointMeasured_Type
                        {
                            B = Convert.ToDecimal(tympTrace.TraceB[i]),
                            G = Convert.ToDecimal(tympTrace.TraceG[i]),
                            Pressure = tympTestInformation.TracedaPaList[i].ToString()
                        };
                    }

                    // One curve is written, with B and G both in the tone-based unit chosen above.
                    tymp.AdmittanceCurve = new AdmittanceCurve_Type
                    {
                        Item = new AdmittanceCurve_TypeMeasured
                        {
                            MeasuredAdmittanceUnit = new AdmittanceUnitMeasured_Type
                            {
                                BUnit = unit,
                                GUnit = unit
                            },
                            MeasuredAdmittancePoints = breakPressure
                        }
                    };
                }
            }
            catch (Exception e)
            {
                // The data-exchange logger records the failure, and the rethrow keeps the original
                // exception type and stack for the caller.
                Logger.Error(e, $"Failure while converting Tymp data to Noah!");
                throw;
            }

            return tymp;
        }
    }
}
