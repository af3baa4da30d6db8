/*
 * Converts a standard reflex record into one Noah reflex test per trace. Each test pairs the trace
 * values with times over a five-unit span and carries a detected-or-not result and the stimulus
 * conditions. The flow matches the decay converter: argument and type checks, then a
 * logged-and-rethrown loop over GetReflexTraceList whose results are appended in order. The class
 * also holds GetNoahReflexSignalType, which both converters call to turn a stimulus frequency into
 * a signal type.
 */
using System;
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Extensions.Reflex;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Reflex;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml
{
    /// <inheritdoc />
    public class NoahReflexRecordConverterService : INoahReflexRecordConverterService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// Set once in the constructor, where a null argument is rejected, and only read
        /// afterwards.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashToPcDataConversionService;

        public NoahReflexRecordConverterService(IConvertFlashToPcDataValueService flashToPcDataConversionService)
        {
            if (flashToPcDataConversionService == null)
                throw new ArgumentNullException(nameof(flashToPcDataConversionService));

            _flashToPcDataConversionService = flashToPcDataConversionService;
        }

        /// <inheritdoc />
        public IEnumerable<ReflexTest_Type> ConvertTest(ReflexTestInformation reflexTestInformation)
        {
            if (reflexTestInformation == null)
                throw new ArgumentNullException(nameof(reflexTestInformation));

            // Only reflex records pass this int comparison. A decay record with the same input
            // type is rejected.
            if ((int) reflexTestInformation.TestTypeCode != (int) FlashDataRecordIdentifiers.ReflexRecord)
            {
                throw new InvalidOperationException(
                    $"Reflex test has a type code mismatch (actual {reflexTestInformation.TestTypeCode} / expected {(int) FlashDataRecordIdentifiers.ReflexRecord})");
            }

            var list = new List<ReflexTest_Type>();

            try
            {
                // The injected value converter is handed to GetReflexTraceList, which supplies the
                // curves. An empty sequence yields an empty result list.
                var curves = reflexTestInformation.GetReflexTraceList(_flashToPcDataConversionService);
                foreach (var curve in curves)
                {
                    var reflexTest = new ReflexTest_Type();

                    var numberOfPoints = curve.Trace.Length;
                    // Five units are spread over the curve, so 11 points give a step of 0.5. Its
                    // first-point and one-point behaviour matches the decay converter.
                    var timeStep = 5.0 / (numberOfPoints - 1);
                    var time = 0.0;
                    var i = 0;
                    var values = new ReflexValuePointCalculated_Type[numberOfPoints];
                    // Times are summed step by step and rounded to three decimals. With 11 points
                    // they run 0, 0.5, 1 and so on up to 5.
                    foreach (var val in curve.Trace)
                    {
                        values[i] = new ReflexValuePointCalculated_Type
                        {
                            NumericDeltaYSpecified = true,
                            NumericDeltaY = Convert.ToDecimal(val),
                            Time = Convert.ToDecimal(Math.Round(time, 3))
                        };

                        time += timeStep;
                        i++;
                    }

                    reflexTest.ReflexCurve = new ReflexCurve_Type
                    {
                        Item = new ReflexCurve_TypeNumericDelta
                        {
                            NumericDeltaYPoints = values,
                            CalculatedAdmittanceUnit = new AdmittanceUnitCalculated_Type
                            {
                                YUnit = Unit_Type.MilliLiter
                            }
                        }
                    };

                    // ReflexDetected is a plain bool taken from bit 4 of the state. A state of 5
                    // gives true and a state of 8 gives false, so, unlike the decay result, no
                    // unknown value is ever written.
                    reflexTest.ResultOfReflexTest = new ResultOfReflexTest_Type
                    {
                        ItemElementName = ItemChoiceType.ReflexDetected,
                        Item = (curve.State & 4) != 0
                    };

                    // These conditions match the decay converter except for TestType. A frequency
                    // of 1000 gives "1000" with a pure tone, while 32000 gives no frequency and
                    // broadband noise.
                    reflexTest.AdmittanceMeasurementCondition = new AdmittanceMeasurementCondition_Type
                    {
                        SignalLevel = new SignalLevel_Type
                        {
                            Item = Convert.ToDecimal(curve.Level)
                        },
                        SignalOutput = curve.IsContralateral
                            ? SignalOutput_Type.Contralateral
                            : SignalOutput_Type.Ipsilateral,
                        Frequency = curve.Frequency < 32000
                            ? curve.Frequency.ToString()
                            : null,
                        SignalType = GetNoahReflexSignalType(curve.Frequency),
                        Pressure = reflexTestInformation.ReflexPressure.ToString(),
                        TestType = ReflexTestType_Type.Reflex,
                        ProbeFrequency = 226.ToString()
                    };

                    list.Add(reflexTest);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failure while converting reflex test to Noah");
                throw;
            }

            return list;
        }

        /// <summary>
        /// This maps the device's noise frequency codes to signal types, and any other value counts
        /// as a pure tone. The decay converter also uses it, so any change applies to both.
        /// </summary>
        internal static SignalType_Type GetNoahReflexSignalType(int frequency)
        {
            // Only these three exact codes map to noise. A code such as 33000 falls to the default
            // and is reported as a pure tone, while ConvertTest still omits its frequency because
            // the code is not below 32000.
            switch (frequency)
            {
                case 32000:
                    return SignalType_Type.BroadBandNoise;
                case 36768:
                    return SignalType_Type.HighPassNoise;
                case 34268:
                    return SignalType_Type.LowPassNoise;
                default:
                    return SignalType_Type.PureTone;
            }
        }
    }
}
