/*
 * Loads the PTA tests of a patient's selected test series and exposes them, along with a
 * combined-layout flag, as properties that raise PropertyChanged. AudiogramReportLetter subscribes
 * to those notifications, so setting a property here drives the report's layout and data
 * synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using QuareVel.JALROVEX.Model.AudiologyTestInformationExtensions;
using QuareVel.JALROVEX.Services.Contracts.Extensions;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Model;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.Reports.Extensions;


namespace QuareVel.Reports.MainReports.PatientAudiogramReport
{
    public class AudiogramReportViewModel : INotifyPropertyChanged
    {
        private readonly IAudiologyTestManager _audiologyTestManager;

        private AudiogramReportUiData _audiogramReportUiData;
        private bool? _isCombinedAudioReport;

        public event PropertyChangedEventHandler PropertyChanged;

        public AudiogramReportViewModel(IAudiologyTestManager audiologyTestManager)
        {
            _audiologyTestManager = audiologyTestManager;
        }

        /// <summary>
        /// The set and its PatientDetails must be non-null, since both are dereferenced here.
        /// </summary>
        public void Initialize(ReportParameterSet reportParameterSet)
        {
            Initialize(reportParameterSet.PatientDetails.PatId,
                       reportParameterSet.TestSeriesGuids);
        }

        /// <summary>
        /// Each series is loaded through the test manager. Non-PTA series are skipped, and PTA
        /// entries are sorted by ear; entries whose test object is neither Left nor Right are
        /// dropped. Data is published before the flag, so listeners receive the new data first.
        /// </summary>
        public void Initialize(PatId patId,
                               IEnumerable<Guid> testSeriesGuids)
        {
            var reportUiData = new AudiogramReportUiData();
            var leftEarAudiogramTests = new List<QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta.PtaTestInformation>();
            var rightEarAudiogramTests = new List<QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta.PtaTestInformation>();

            foreach (var testSeriesGuid in testSeriesGuids)
            {
                var from = patId;
                var through = testSeriesGuid;
                var testSeriesInfo = _audiologyTestManager.LoadTestSeries(from, through);
                var testType = testSeriesInfo.TestType;

                if (!testType.IsPta())
                {
                    continue;
                }

                var testInformationCollection = testSeriesInfo.TestInformationCollection;

                if (testInformationCollection != null && testInformationCollection.Any())
                {
                    foreach(var testInformation in testInformationCollection)
                    {
                        if (testInformation is QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta.PtaTestInformation ptaTestInformation)
                        { 
                            if (TestObject.Left == ptaTestInformation.AudiogramTestObject)
                            {
                                leftEarAudiogramTests.Add(ptaTestInformation);
                            }
                            else if (TestObject.Right == ptaTestInformation.AudiogramTestObject)
                            {
                                rightEarAudiogramTests.Add(ptaTestInformation);
                            }
                        }
                    }
                    
                }
            }

            // The lists are copied to arrays, so the published data does not share the lists built
            // above.
            reportUiData.AllLeftEarAudiogramTests = leftEarAudiogramTests.ToArray();
            reportUiData.AllRightEarAudiogramTests = rightEarAudiogramTests.ToArray();

            AudiogramReportUiData = reportUiData;
            // The flag raises a notification only when it changes, so on a repeat Initialize that
            // leaves it false only the data notification fires.
            IsCombinedAudioReport = false;
        }

        public AudiogramReportUiData AudiogramReportUiData
        {
            private set
            {
                // The data class does not override Equals, so this compares references: each
                // Initialize builds a new instance and always notifies.
                if (Equals(value, _audiogramReportUiData))
                {
                    return;
                }

                _audiogramReportUiData = value;

                NotifyPropertyChanged();
            }
            get
            {
                return _audiogramReportUiData;
            }
        }

        public bool? IsCombinedAudioReport
        {
            set
            {
                if (Equals(value, _isCombinedAudioReport))
                {
                    return;
                }

                _isCombinedAudioReport = value;

                NotifyPropertyChanged();
            }
            get
            {
                return _isCombinedAudioReport;
            }
        }

        protected void NotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name, which is the string
        /// AudiogramReportLetter compares against nameof.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string name = null)
        {
            NotifyPropertyChanged(new PropertyChangedEventArgs(name));
        }
    }
}
