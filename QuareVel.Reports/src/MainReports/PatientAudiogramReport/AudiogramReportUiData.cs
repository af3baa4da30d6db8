/*
 * Carries the PTA audiogram tests a report shows, split by ear, together with optional single
 * most-important tests per ear and a dictionary of other tests. AudiogramReportViewModel publishes
 * an instance through its AudiogramReportUiData property.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;

namespace QuareVel.Reports.MainReports.PatientAudiogramReport
{
    public class AudiogramReportUiData
    {
        public IEnumerable<PtaTestInformation> AllLeftEarAudiogramTests
        {
            get;
            set;
        }

        public PtaTestInformation MostImportantLeftEarAudiogram
        {
            get;
            set;
        }

        public IEnumerable<PtaTestInformation> AllRightEarAudiogramTests
        {
            get;
            set;
        }

        public PtaTestInformation MostImportantRightEarAudiogram
        {
            get;
            set;
        }

        /// <summary>
        /// Maps each test-management record to its associated test information.
        /// </summary>
        public Dictionary<QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation, IAsagTestInformation> OtherTests
        {
            get;
            set;
        }
    }
}
