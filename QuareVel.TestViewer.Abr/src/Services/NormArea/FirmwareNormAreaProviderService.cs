using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;

namespace QuareVel.TestViewer.Abr.Services.NormArea
{
    /// <summary>
    /// Gives the norm area tables that the ABR instrument's firmware holds for each patient type
    /// and stimulus: per transducer (headphone, insert earphone, ear probe, bone conductor) eight
    /// stimulus levels from 80 down to 10 dB, each with the average and deviation of the latencies
    /// of waves I, III and V.
    /// The firmware's tables are not part of this repository: every combination gets a blank table
    /// of that layout (all values zero), as a missing image gets a blank placeholder, so the norm
    /// area sets are built but cover no latencies.
    /// </summary>
    public class FirmwareNormAreaProviderService
    {
        /// <summary>
        /// 4 transducers x 8 stimulus levels x 3 waves x (average, deviation).
        /// </summary>
        public const int TableLength = 4 * 8 * 3 * 2;

        private static readonly Lazy<Dictionary<(NormAreaPatientType, AbrStimulusType), int[]>> Tables =
            new Lazy<Dictionary<(NormAreaPatientType, AbrStimulusType), int[]>>(() =>
                (from patientType in Enum.GetValues(typeof(NormAreaPatientType)).Cast<NormAreaPatientType>()
                 where patientType != NormAreaPatientType.None
                 from stimulusType in Enum.GetValues(typeof(AbrStimulusType)).Cast<AbrStimulusType>()
                 where stimulusType != AbrStimulusType.Empty
                 select (patientType, stimulusType)).ToDictionary(key => key, key => new int[TableLength]));

        /// <summary>
        /// The raw table of a patient type and stimulus, or null when the firmware holds none.
        /// </summary>
        public static int[] GetRawNormArea(NormAreaPatientType patientType, AbrStimulusType stimulusType) =>
            Tables.Value.TryGetValue((patientType, stimulusType), out var table) ? (int[])table.Clone() : null;

        /// <summary>
        /// Whether every table has the firmware's layout.
        /// </summary>
        public static bool CheckConsistency() => Tables.Value.Values.All(table => table.Length == TableLength);
    }
}
