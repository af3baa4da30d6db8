using QuareVel.ANNA.Modules.Patient.Models;

namespace QuareVel.ANNA.Modules.Patient.Models
{
    /// <summary>
    /// Holds one extra test item; Type tells whether TestComment or TestTag applies.
    /// </summary>
    public class AdditionalTestData
    {
        public AdditionalTestDataType Type { get; set; }

        public PatientTestCommentListItemModel TestComment { get; set; }

        public PatientTestTagListItemModel TestTag { get; set; }
    }
}
