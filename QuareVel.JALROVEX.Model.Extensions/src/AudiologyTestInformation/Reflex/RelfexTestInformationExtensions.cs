/*
 * Decodes a reflex test record's paired per-trace byte arrays into ReflexTrace objects and answers
 * questions over them. GetReflexTraceList pairs metadata and curve entries by index and decodes
 * each pair in GetOneReflexTrace through the injected conversion service. HasIpsiContraReflexData
 * and IsScreeningReflex build that list again on each call and scan it. The two text helpers only
 * fill resource format strings with the pressure or a given level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Reflex
{
    /// <summary>
    /// Provides extension methods for <see cref="ReflexTestInformation"/>
    /// </summary>
    public static class RelfexTestInformationExtensions
    {
        /// <summary>
        /// Parses the trace list from the object.
        /// </summary>
        /// <param name="flashDataConversionService">Service to provide data conversions. Is required.</param>
        public static IEnumerable<ReflexTrace> GetReflexTraceList(
            this ReflexTestInformation reflexTestInformation,
            IConvertFlashToPcDataValueService flashDataConversionService)
        {
            if (reflexTestInformation == null)
                throw new ArgumentNullException(nameof(reflexTestInformation));
            if (flashDataConversionService == null)
                throw new ArgumentNullException(nameof(flashDataConversionService));

            var traces = new List<ReflexTrace>();

            List<byte[]> traceMetadata = reflexTestInformation.ReflexTraceMetadata;
            List<byte[]> traceCurve = reflexTestInformation.ReflexTraceCurve;

            // Entries are matched by index, so a missing list or unequal counts yields an empty
            // list instead of an exception.
            if (traceMetadata == null || traceCurve == null || traceMetadata.Count != traceCurve.Count)
                return traces;

            int count = traceMetadata.Count;
            for (int i = 0; i < count; i++)
            {
                // A null element in either list makes GetOneReflexTrace throw
                // ArgumentNullException, and that exception leaves this method.
                ReflexTrace trace = GetOneReflexTrace(traceMetadata[i], traceCurve[i], flashDataConversionService);
                if (trace != null)
                    traces.Add(trace);
            }

            return traces;
        }

        /// <summary>
        /// caretaker method to get one Reflex Curve from metadata and trace arrays
        /// </summary>
        private static ReflexTrace GetOneReflexTrace(
            byte[] metaData,
            byte[] traceData,
            IConvertFlashToPcDataValueService flashDataConversionService)
        {
            if (metaData == null)
                throw new ArgumentNullException(nameof(metaData));
            if (traceData == null)
                throw new ArgumentNullException(nameof(traceData));
            if (flashDataConversionService == null)
                throw new ArgumentNullException(nameof(flashDataConversionService));

            var trace = new ReflexTrace();

            // Metadata layout: byte 0 is the state, with bit 0 marking contralateral (0x03 gives
            // true, 0x02 false), byte 1 is the level, and bytes 2-3 are the frequency. With fewer
            // than four bytes these stay at their defaults, but the curve is still decoded.
            if (metaData.Length >= 4)
            {
                trace.State = metaData[0];
                trace.IsContralateral = (metaData[0] & 0x01) != 0;
                trace.Level = metaData[1];
                trace.Frequency = flashDataConversionService.ToUInt16(metaData, 2);

                // if a newer device version sends time in ref list, too
                trace.TimevalMs = 0;
                // Bytes 4-5 are read as the time only when present; five-byte metadata keeps the 0
                // set just above.
                if (metaData.Length >= 6)
                    trace.TimevalMs = flashDataConversionService.ToUInt16(metaData, 4);
            }

            sbyte[] traceRaw = flashDataConversionService.ToInt8Array(traceData);
            if (traceRaw != null)
            {
                // Each signed byte is divided by 400, so a raw 100 becomes 0.25 and -128 becomes
                // -0.32; when the service returns null, Trace is left unset.
                trace.Trace = new float[traceRaw.Length * 1];
                for (int i = 0; i < traceRaw.Length; i++)
                    trace.Trace[i] = traceRaw[i] / 400f;
            }

            return trace;
        }

        public static string GetPressureText(
            this ReflexTestInformation testInformation)
        {
            // A null test information passes a null argument, which string.Format renders as an
            // empty string.
            return string.Format(AsagModelExtensionResources.ReflexTestViewer_PressureText, testInformation?.ReflexPressure);
        }

        public static string GetLevelText(
            this ReflexTestInformation testInformation,
            int level)
        {
            return string.Format(AsagModelExtensionResources.ReflexTestViewer_LevelText, level);
        }

        public static bool HasIpsiContraReflexData(this ReflexTestInformation reflexTestInformation,
            bool isContralateral, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            if (reflexTestInformation == null)
                return false;

            // Returns true as soon as one trace lies on the requested side.
            IEnumerable<ReflexTrace> traceList = reflexTestInformation.GetReflexTraceList(convertFlashToPcDataValueService) ?? Array.Empty<ReflexTrace>();
            foreach (ReflexTrace item in traceList)
                if (item != null)
                    if (item.IsContralateral == isContralateral)
                        return true;

            return false;
        }

        public static bool IsScreeningReflex(this ReflexTestInformation reflexTestInformation,
            int[] supportedThresholdTableFrequencies,
            IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            if (supportedThresholdTableFrequencies == null)
                throw new ArgumentNullException(nameof(supportedThresholdTableFrequencies));

            // A null record counts as screening, whereas a null frequency array throws.
            if (reflexTestInformation == null)
                return true;
            
            // For each listed frequency, every ipsilateral trace must share one level and every
            // contralateral trace must share one level. For example, ipsilateral levels 80 and 90
            // at one frequency return false, and 80 and 80 pass. Traces at frequencies not in the
            // array are ignored.
            foreach (int frequency in supportedThresholdTableFrequencies)
            {
                // detect only on ipsi and contra level
                int ipsiLevel = 0, contraLevel = 0;

                IEnumerable<ReflexTrace> traceList = reflexTestInformation.GetReflexTraceList(convertFlashToPcDataValueService) ?? Array.Empty<ReflexTrace>();
                foreach (ReflexTrace trace in traceList)
                    if (trace?.Frequency == frequency)
                    {
                        if (trace.IsContralateral)
                        {
                            // A stored level of 0 is never compared, so levels 0 then 90 do not
                            // count as a conflict.
                            if (contraLevel > 0 && contraLevel != trace.Level)
                                return false;
                            contraLevel = trace.Level;
                        }
                        else
                        {
                            if (ipsiLevel > 0 && ipsiLevel != trace.Level)
                                return false;
                            ipsiLevel = trace.Level;
                        }
                    }
            }
            return true;
        }
    }
}
