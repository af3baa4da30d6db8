using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// A document linked to a patient contact protocol.
    /// </summary>
    public class PatientDocument
    {
        public virtual Guid Id { get; set; }
    }
}
