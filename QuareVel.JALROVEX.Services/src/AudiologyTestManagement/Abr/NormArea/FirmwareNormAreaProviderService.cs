using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr.NormArea
{
    /// <summary>
    /// Gives the norm area tables that the ABR instrument's firmware holds for each patient type
    /// and stimulus: per transducer four blocks of eight stimulus levels (80 down to 10 dB), each
    /// with the average and deviation of the latencies of waves I, III and V.
    /// The firmware's tables are not part of this repository: every combination gets a blank table
    /// of that layout (all values zero), so the norm area sets are built but cover no latencies.
    /// </summary>
    internal class FirmwareNormAreaProviderService : IProvideFirmwareNormAreaService
    {
        /// <summary>
        /// 4 transducers x 8 stimulus levels x 3 waves x (average, deviation).
        /// </summary>
        private const int TableLength = 4 * 8 * 3 * 2;

        private readonly Lazy<Dictionary<(NormAreaPatientType, AbrStimulusType), int[]>> _tables =
            new Lazy<Dictionary<(NormAreaPatientType, AbrStimulusType), int[]>>(() =>
                (from patientType in Enum.GetValues(typeof(NormAreaPatientType)).Cast<NormAreaPatientType>()
                 where patientType != NormAreaPatientType.None
                 from stimulusType in Enum.GetValues(typeof(AbrStimulusType)).Cast<AbrStimulusType>()
                 where stimulusType != AbrStimulusType.Empty
                 select (patientType, stimulusType)).ToDictionary(key => key, key => new int[TableLength]));

        /// <inheritdoc />
        public int[] GetRawNormArea(NormAreaPatientType patientType, AbrStimulusType stimulusType) =>
            _tables.Value.TryGetValue((patientType, stimulusType), out var table) ? (int[])table.Clone() : null;

        /// <inheritdoc />
        public bool CheckConsistency() => _tables.Value.Values.All(table => table.Length == TableLength);
    }
}
