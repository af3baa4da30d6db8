using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// A race type selectable for patients and contacts.
    /// </summary>
    public class RaceType
    {
        public virtual Guid Id { get; set; }
    }
}
