/*
 * Stored row of one performed test: its patient, kind, per-ear and sequence results, raw data with
 * its serializer ids, the instrument, site and user, its origin, export times and the detail
 * record. The kind, object and result columns are raw shorts. The E-prefixed properties are typed
 * views that cast on every get and set and keep no state of their own, so the two views never
 * disagree. A row is a sequence test exactly when it carries a sequence group id.
 */
using System;
using QuareVel.PatientManagement.Contracts.Model;

namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// One performed audiology test; the test kind is given by its signature, the results by its detail record.
    /// Test type, test object and ear results hold the values of the enums in <see cref="Enums"/>.
    /// </summary>
    public class AudiologyTestInformation : IProvidePatientReference
    {
        public virtual Guid Id { get; set; }

        public virtual Guid TestDetailId { get; set; }

        public virtual Guid PatientId { get; set; }

        public virtual Guid TestTypeSignature { get; set; }

        public virtual short TestType { get; set; }

        public virtual short TestObject { get; set; }

        public virtual DateTime TestDate { get; set; }

        public virtual string TestName { get; set; }

        public virtual short? TestProcedure { get; set; }

        public virtual int? Duration { get; set; }

        public virtual short? LeftEarTestResult { get; set; }

        public virtual short? RightEarTestResult { get; set; }

        public virtual Guid? BinauralTestDetailId { get; set; }

        public virtual Guid? SequenceGroupId { get; set; }

        public virtual int? SequenceGroupType { get; set; }

        public virtual short? LeftEarTestSequenceResult { get; set; }

        public virtual short? RightEarTestSequenceResult { get; set; }

        public virtual byte[] TestRawData { get; set; }

        public virtual int? TestRawDataType { get; set; }

        public virtual Guid? TestRawDataSerializerId { get; set; }

        public virtual Guid? TestRawDataSerializerConfigurationId { get; set; }

        public virtual Guid? InstrumentId { get; set; }

        public virtual Guid? SiteId { get; set; }

        public virtual Guid? FacilityId { get; set; }

        public virtual Guid? FacilityLocationId { get; set; }

        public virtual Guid? UserAccountId { get; set; }

        public virtual string UserName { get; set; }

        public virtual string DataOrigin { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime? Modified { get; set; }

        public virtual DateTime? ExportXmlDate { get; set; }

        public virtual DateTime? ExportHiTrackDate { get; set; }

        public virtual DateTime? ExportOzDate { get; set; }

        public virtual DateTime? ExportAudbleDate { get; set; }

        public virtual DateTime? ExportExcelDate { get; set; }

        public virtual DateTime? ExportBavariaSolronorDate { get; set; }

        public virtual TestInformationBase DetailInformation { get; set; }

        /// <summary>
        /// This casts only and checks no range. Setting a member whose code is 3 stores 3 in
        /// TestType, and a stored code with no named member reads back as that unnamed enum value.
        /// ETestObject works the same way.
        /// </summary>
        public Enums.TestType ETestType { get => (Enums.TestType)TestType; set => TestType = (short)value; }

        public Enums.TestObject ETestObject { get => (Enums.TestObject)TestObject; set => TestObject = (short)value; }

        /// <summary>
        /// Null passes through in both directions, so setting null clears LeftEarTestResult; the
        /// right-ear property below mirrors this.
        /// </summary>
        public Enums.AudiologyTestResult? ELeftEarTestResult { get => (Enums.AudiologyTestResult?)LeftEarTestResult; set => LeftEarTestResult = (short?)value; }

        public Enums.AudiologyTestResult? ERightEarTestResult { get => (Enums.AudiologyTestResult?)RightEarTestResult; set => RightEarTestResult = (short?)value; }

        public virtual Guid? AdaptiveTestProcedureId { get; set; }

        /// <summary>
        /// Only SequenceGroupId is checked, so a row with a group id but no SequenceGroupType still
        /// counts as a sequence test.
        /// </summary>
        public bool IsSequenceTest => SequenceGroupId != null;
    }
}
