/*
 * Turns the raw per-trace byte arrays of a reflex test into ReflexTrace objects.
 * GetReflexTraceList pairs the i-th metadata array with the i-th curve array and hands each pair
 * to GetOneReflexTrace. That method decodes the header fields through the supplied conversion
 * service and scales the signed curve samples to floats. Missing or mismatched lists produce an
 * empty list rather than an error.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Model.Reflex;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;

namespace QuareVel.AudiologyTestManagement.Extensions.Reflex
{
    /// <summary>
    ///     Extension methods for <see cref="ReflexTestInformation" />.
    /// </summary>
    [PublicAPI]
    public static class RelfexTestInformationExtensions
    {
        public static IEnumerable<ReflexTrace> GetReflexTraceList([NotNull] this ReflexTestInformation reflexTestInformation, [NotNull] IConvertFlashToPcDataValueService flashDataConversionService)
        {
            // Only the service is checked here; reflexTestInformation is dereferenced directly
            // below.
            if (flashDataConversionService == null) throw new ArgumentNullException("flashDataConversionService");

            var traceList = new List<ReflexTrace>();

            var traceMetadataList = reflexTestInformation.ReflexTraceMetadata;
            var traceCurveList = reflexTestInformation.ReflexTraceCurve;

            // Metadata and curves are matched by index, so the counts must agree; with 3 metadata
            // arrays and 2 curves, nothing is decoded and the empty list is returned.
            if (traceMetadataList == null || traceCurveList == null || traceMetadataList.Count != traceCurveList.Count)
            {
                return traceList;
            }

            int traceCount = traceMetadataList.Count;
            for (int i = 0; i < traceCount; i++)
            {
                ReflexTrace trace = GetOneReflexTrace(traceMetadataList[i], traceCurveList[i], flashDataConversionService);
                if (trace != null)
                {
                    traceList.Add(trace);
                }
            }
            return traceList;
        }

        private static ReflexTrace GetOneReflexTrace([NotNull] byte[] metadata, [NotNull] byte[] tracedata, [NotNull] IConvertFlashToPcDataValueService flashDataConversionService)
        {
            var trace = new ReflexTrace();

            // Metadata shorter than 4 bytes leaves every header field at its default, but the
            // curve is still decoded.
            if (metadata.Length >= 4)
            {
                trace.State = metadata[0];
                // Bit 0 of the state byte marks a contralateral trace, e.g. 0x03 gives true and
                // 0x02 gives false; the whole byte is still kept in State.
                trace.IsContralateral = (metadata[0] & 0x01) != 0;
                trace.Level = metadata[1];
                trace.Frequency = flashDataConversionService.ToUInt16(metadata, 2);
                trace.TimevalMs = 0;
                // The time value is optional: only metadata of 6 or more bytes carries it in bytes
                // 4–5, otherwise it stays 0.
                if (metadata.Length >= 6)
                {
                    trace.TimevalMs = flashDataConversionService.ToUInt16(metadata, 4);
                }
            }

            sbyte[] reflex = flashDataConversionService.ToInt8Array(tracedata);
            trace.Trace = new float[reflex.Length];
            for (int i = 0; i < reflex.Length; i++)
            {
                // Each signed byte is divided by 400, so samples span -0.32 to 0.3175; e.g. a raw
                // 100 becomes 0.25.
                trace.Trace[i] = reflex[i] / 400f;
            }

            return trace;
        }
    }
}
