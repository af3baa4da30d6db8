namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using global::QuareVel.AudiologyTestManagement.Model;
    using global::QuareVel.Dto.DataExchange;

    /// <summary>
    /// Collects one patient's converted record, the tests exported or skipped for that patient, and
    /// per-ear counts of pass, incomplete and refer results for each test method.
    /// </summary>
    public class SinglePatientDataExportResult
    {
        public PatientExportSummary PatientExportSummary { get; set; }
        public MedicalRecordsPatientTestRecord PatientExportRecord { get; set; }
        public DtoExportPatientData PatientData { get; set; }

        /// <summary>
        /// Both inventories are keyed by test Id, so a test added twice keeps a single entry.
        /// Concurrent dictionaries allow adding from parallel work.
        /// </summary>
        public ConcurrentDictionary<Guid, (DateTime latestModificationDate, AudiologyTestInformation audiologyTestInformation)> ExportedTestsInventory { get; }
        public ConcurrentDictionary<Guid, (DateTime latestModificationDate, AudiologyTestInformation audiologyTestInformation)> SkippedTestInventory { get; }

        public int LeftEarAbrPassedTests { get; set; }
        public int LeftEarAbrIncompleteTests { get; set; }
        public int LeftEarAbrReferTests { get; set; }

        public int RightEarAbrPassedTests { get; set; }
        public int RightEarAbrIncompleteTests { get; set; }
        public int RightEarAbrReferTests { get; set; }

        public int LeftEarDpoaePassedTests { get; set; }
        public int LeftEarDpoaeIncompleteTests { get; set; }
        public int LeftEarDpoaeReferTests { get; set; }

        public int RightEarDpoaePassedTests { get; set; }
        public int RightEarDpoaeIncompleteTests { get; set; }
        public int RightEarDpoaeReferTests { get; set; }

        public int LeftEarTeoaePassedTests { get; set; }
        public int LeftEarTeoaeIncompleteTests { get; set; }
        public int LeftEarTeoaeReferTests { get; set; }

        public int RightEarTeoaePassedTests { get; set; }
        public int RightEarTeoaeIncompleteTests { get; set; }
        public int RightEarTeoaeReferTests { get; set; }

        public SinglePatientDataExportResult()
        {
            // Start from an empty summary rather than null.
            this.PatientExportSummary = PatientExportSummary.Empty;

            this.ExportedTestsInventory = new ConcurrentDictionary<Guid, (DateTime, AudiologyTestInformation)>();
            this.SkippedTestInventory = new ConcurrentDictionary<Guid, (DateTime, AudiologyTestInformation)>();
        }

        public void AddSkippedTests(IEnumerable<AudiologyTestInformation> audiologyTestInformationList, DateTime latestModificationDate)
        {
            // The input is materialised once so that it is not enumerated twice.
            var testList = audiologyTestInformationList as AudiologyTestInformation[] ?? audiologyTestInformationList.ToArray();

            // An empty input leaves the inventory unchanged.
            if (!testList.Any()) return;

            foreach (var test in testList)
            {
                // Null entries are skipped.
                if(test is null) continue;

                // On a repeat test id the later of the two dates is kept, but the test object is always
                // replaced by the one passed now. For example, a stored 10:00 entry updated with
                // 09:00 keeps 10:00 and takes the new object.
                this.SkippedTestInventory.AddOrUpdate(test.TestDetailId, (latestModificationDate, test), (k, v) =>
                {
                    return latestModificationDate > v.latestModificationDate 
                        ? (latestModificationDate, test) 
                        : (v.latestModificationDate, test);
                });
            }
        }

        public void AddExportedTest(AudiologyTestInformation audiologyTestInformation, DateTime latestModificationDate)
        {
            // Same merge rule as skipped tests: the later date wins, and the newest object is
            // always stored.
            this.ExportedTestsInventory.AddOrUpdate(audiologyTestInformation.TestDetailId, (latestModificationDate, audiologyTestInformation), (k, v) =>
            {
                return latestModificationDate > v.latestModificationDate 
                    ? (latestModificationDate, audiologyTestInformation) 
                    : (v.latestModificationDate, audiologyTestInformation);
            });
        }
    }
}
