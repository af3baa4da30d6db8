using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// A nursery type selectable for patients.
    /// </summary>
    public class NurseryType
    {
        public virtual Guid Id { get; set; }
    }
}
