using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// A follow-up appointment linked to a patient contact protocol.
    /// </summary>
    public class PatientResubmission
    {
        public virtual Guid Id { get; set; }
    }
}
