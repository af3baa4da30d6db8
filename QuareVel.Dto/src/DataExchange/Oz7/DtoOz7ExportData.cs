/*
 * Flat row that joins one patient's identity fields with one audiology test's type, date, object
 * and per-ear results. The patient part and the test part each carry their own maximum
 * modification date. Nullable members may be absent, while TestType and TestObject are always
 * present as short values.
 */
using System;

namespace QuareVel.Dto.DataExchange.Oz7
{
    public class DtoOz7ExportData
    {
        public Guid PatientId { get; set; }
        public string PatientRecordNumber { get; set; }
        public string Surname { get; set; }
        public string Forename1 { get; set; }
        public string Forename2 { get; set; }
        public string Initial { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public DateTime PatientMaxModified { get; set; }
        public Guid AudiologyTestId { get; set; }
        public short TestType { get; set; }
        public DateTime? TestDate { get; set; }
        public short TestObject { get; set; }
        public short? LeftEarTestResult { get; set; }
        public short? RightEarTestResult { get; set; }
        public DateTime TestMaxModified { get; set; }
    }
}
