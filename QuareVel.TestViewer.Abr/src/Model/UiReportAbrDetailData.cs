/*
 * Holds report detail data for an ABR test as display strings: stimulus settings, averages, filter
 * and artefact settings, and extra test data. The three Has flags come alongside stimulus options,
 * averages and additional test data.
 */
namespace QuareVel.TestViewer.Abr.Model
{
    public class UiReportAbrDetailData
    {
        public string StimulusType { get; set; }
        public string StimulusPolarity { get; set; }
        public string StimulusRateType { get; set; }
        public string StimulusIntervall { get; set; }

        public bool HasStimulusOptions { get; set; }
        public string StimulusOptions { get; set; }
        public bool HasAverages { get; set; }
        public string Averages { get; set; }

        public string LoCut { get; set; }
        public string HiCut { get; set; }
        public string AcFilter { get; set; }
        public string Artefact { get; set; }

        public bool HasAdditinalTestData { get; set; }
        public string AdditionalTestData { get; set; }
    }
}
