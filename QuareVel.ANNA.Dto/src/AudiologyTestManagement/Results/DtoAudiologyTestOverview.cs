/*
 * Carries one audiology test's data as a mutable object made only of auto-properties, with no
 * logic of its own. Most identifiers, results and timings are nullable so a missing value travels
 * as null, and strings, arrays and collections stay null rather than empty when never set.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.ANNA.Dto.AudiologyTestManagement.Results
{
    public class DtoAudiologyTestOverview
    {
        public Guid AudiologyTestId { get; set; }

        public Guid? PatientId { get; set; }

        public Guid? BinauralTestId { get; set; }

        public Guid? SequenceGroupId { get; set; }

        public Guid? LinkedTestsGroupId { get; set; }

        /// <summary>
        /// Each ear's result is nullable and set on its own, so one side can hold a value while the
        /// other stays null.
        /// </summary>
        public AudiologyTestResult? LeftEarTestResult { get; set; }

        public AudiologyTestResult? RightEarTestResult { get; set; }

        /// <summary>
        /// Not nullable, unlike the ear results, so it holds the enum's zero value when never
        /// assigned.
        /// </summary>
        public TestObject Ear { get; set; }

        public DateTime? TestTimeStamp { get; set; }

        public int TestType { get; set; }

        public string CommonTestName { get; set; }

        public string TestName { get; set; }

        public Guid? TestTypeSignature { get; set; }

        public int? DurationMs { get; set; }

        public Guid? TestReference { get; set; }

        public string DataOrigin { get; set; }

        public Guid? InstrumentId { get; set; }

        public string InstrumentName { get; set; }

        public string User { get; set; }

        public Guid? UserAccountId { get; set; }

        public string UserAccountLoginName { get; set; }

        public Guid? FacilityId { get; set; }

        public string FacilityName { get; set; }

        public Guid? LocationTypeId { get; set; }

        public string LocationTypeName { get; set; }

        /// <summary>
        /// The array reference is kept as assigned, so later edits to that array show through here.
        /// </summary>
        public virtual byte[] TestRawData { get; set; }

        public virtual int? TestRawDataType { get; set; }

        public virtual Guid? TestRawDataSerializerId { get; set; }

        public virtual Guid? TestRawDataSerializerConfigurationId { get; set; }

        public IEnumerable<FreeTextComment> FreeTextComments { get; set; }

        public IEnumerable<PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }

        public IEnumerable<FreeTag> FreeTags { get; set; }

        public IEnumerable<PredefinedTagAssociation> PredefinedTagAssociations { get; set; }
    }
}
