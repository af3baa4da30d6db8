/*
 * Per-view ABR viewer settings: scaling, the chosen norm area and which of its waves to show,
 * trace sort and selection, and stored per-trace positions, labels, Jewett markers, flags and
 * styles.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.TestViewer.Abr.Model
{
    public class AbrViewerSettings
    {
        public int? ScalingFactor { get; set; }

        public Guid? NormAreaId { get; set; }

        public int? NormAreasToShow { get; set; }

        public int AbrTraceSortOption { get; set; }

        public int? AbrTraceToShow { get; set; }

        public byte[] AbrTracesYPositions { get; set; }

        public Dictionary<int, string> AbrTraceLabels { get; set; }

        public int[][] AbrTraceJewetts { get; set; }

        public byte[][] AbrTraceFlags { get; set; }

        public Dictionary<int, int> AbrTraceStyles { get; set; }

        /// <summary>
        /// Waves 1, 3 and 5 map to bits 0, 1 and 2 through integer division by 2, so
        /// NormAreasToShow 5 (binary 101) selects waves 1 and 5. A null NormAreasToShow makes the
        /// comparison false.
        /// </summary>
        public bool IsNormAreaWaveSelected(int waveNumber)
        {
            switch (waveNumber)
            {
                case 1:
                case 3:
                case 5:
                    var normAreaFlagValue = waveNumber / 2;
                    return ((NormAreasToShow & (1 << normAreaFlagValue)) > 0);

                default:
                    return false;
            }
        }
    }
}
