using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Links a patient to a site and facility.
    /// </summary>
    public class PatientSiteFacilityAssociation
    {
        public virtual Guid Id { get; set; }
    }
}
