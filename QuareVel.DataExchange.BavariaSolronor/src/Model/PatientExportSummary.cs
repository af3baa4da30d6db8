using System;

namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    /// <summary>
    /// Function flags for the export of patient screening information. 
    /// </summary>
    [Flags]
    public enum PatientExportSummary
    {
        /// <summary>
        /// Bit 0 is never assigned, so flags start at 2; combine with bitwise OR, and Empty means
        /// no flag is set.
        /// </summary>
        Empty = 0,
        PatientRejectedTracking = 1 << 1,                            // 2
        PatientRejectedScreening = 1 << 2,                           // 4
        PatientDemographicsChangeNotPossibleToSend = 1 << 3,         // 8
        PatientDiagnosticTestsNotPossibleToSend = 1 << 4,            // 16
        /// <summary>
        /// Left and right ear flags come in pairs, so one patient can carry both sides at once,
        /// e.g. 32 | 512 = 544.
        /// </summary>
        PatientScreeningLeftEarMissing = 1 << 5,                     // missing ears // 32
        PatientScreeningRightEarMissing = 1 << 6,                    // missing ears // 64
        PatientWaitingForLeftEarScreening = 1 << 7,                  // still to come // 128
        PatientWaitingForRightEarScreening = 1 << 8,                 // still to come // 256
        PatientLeftEarScreeningsExported = 1 << 9,                   // available ears // 512
        PatientRightEarScreeningsExported = 1 << 10                  // available ears // 1024
    }
}
