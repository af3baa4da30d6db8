/*
 * Converts a reflex decay record into one Noah reflex test per reflex trace, each with a timed
 * curve, a decay result and its measurement conditions. The constructor takes the flash-to-PC
 * value converter, which is used only as the argument to GetReflexTraceList when reading the
 * traces. ConvertTest runs the argument and record-type checks before its try block, so those
 * exceptions are not logged. Inside the block, each curve is converted on its own and appended in
 * the order the trace list yields it. The signal type comes from the internal static helper on
 * NoahReflexRecordConverterService, which is shared by both converters.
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
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml
{
    /// <inheritdoc />
    public class NoahReflexDecayRecordConverterService : INoahReflexDecayRecordConverterService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// Set once in the constructor and never null afterwards, because a null argument is
        /// rejected there.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashToPcDataConversionService;

        public NoahReflexDecayRecordConverterService(
            [NotNull] IConvertFlashToPcDataValueService flashToPcDataConversionService)
        {
            if (flashToPcDataConversionService == null)
                throw new ArgumentNullException(nameof(flashToPcDataConversionService));

            _flashToPcDataConversionService = flashToPcDataConversionService;
        }

        /// <inheritdoc />
        public IEnumerable<ReflexTest_Type> ConvertTest(ReflexTestInformation reflexDecayTestInformation)
        {
            if (reflexDecayTestInformation == null)
                throw new ArgumentNullException(nameof(reflexDecayTestInformation));

            // The type code is compared as an int with the reflex decay identifier. A plain reflex
            // record uses the same input type but is rejected here.
            if ((int) reflexDecayTestInformation.TestTypeCode != (int) FlashDataRecordIdentifiers.ReflexDecayRecord)
            {
                throw new InvalidOperationException(
                    $"Reflex Decay test has a type code mismatch (actual {reflexDecayTestInformation.TestTypeCode} / expected {(int) FlashDataRecordIdentifiers.ReflexDecayRecord})");
            }

            var list = new List<ReflexTest_Type>();

            try
            {
                // Any exception from reading the traces is logged and rethrown, and no partial
                // list is returned.
                var curves = reflexDecayTestInformation.GetReflexTraceList(_flashToPcDataConversionService);
                foreach (var curve in curves)
                {
                    var reflexTest = new ReflexTest_Type();

                    var numberOfPoints = curve.Trace.Length;
                    // Sixteen units are spread evenly over the curve, so 17 points give a step of
                    // 1.0 and the last point sits at 16. A single point divides by zero and gives
                    // infinity, which is harmless because only the first time (0) is used. An
                    // empty trace leaves the loop body unused.
                    var timeStep = 16.0 / (numberOfPoints - 1);
                    var time = 0.0;
                    var i = 0;
                    // The array is sized from the trace length and filled by the foreach with a
                    // separate index, so every slot receives a point.
                    var values = new ReflexValuePointCalculated_Type[numberOfPoints];
                    // Time is built up by repeated addition instead of i * timeStep, so rounding
                    // error grows along the curve. Rounding to three decimals below hides most of
                    // it.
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

                    // Bit 8 of the curve state decides the result. A state of 12 has it set and
                    // reports ok, while a state of 4 lacks it and reports unknown. The object cast
                    // gives both branches of the conditional a common type for Item.
                    reflexTest.ResultOfReflexTest = new ResultOfReflexTest_Type
                    {
                        ItemElementName = ItemChoiceType.DecayBasicResult,
                        Item = (curve.State & 8) == 0
                            ? (object) ResultOfReflexTest_TypeDecayBasicResult.unknown
                            : ResultOfReflexTest_TypeDecayBasicResult.ok
                    };

                    // Level becomes the signal level, and the contralateral flag picks the output
                    // side. The record-wide reflex pressure is copied into every curve.
                    // Frequencies below 32000 are written as text, so 1000 gives "1000", while
                    // 32000 and above leave Frequency null and are described only by the signal
                    // type. The probe frequency is written as "226" here as in the plain reflex
                    // converter.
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
                        SignalType = NoahReflexRecordConverterService.GetNoahReflexSignalType(curve.Frequency),
                        Pressure = reflexDecayTestInformation.ReflexPressure.ToString(),
                        TestType = ReflexTestType_Type.Decay,
                        ProbeFrequency = 226.ToString("D")
                    };

                    list.Add(reflexTest);
                }
            }
            catch (Exception e)
            {
                // Only failures inside the try block reach this log. The null and type-code checks
                // above throw before it.
                Logger.Error(e, $"Failure while converting reflex decay test to Noah");
                throw;
            }

            return list;
        }
    }
}
