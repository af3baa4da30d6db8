/*
 * A required patient reference as a read-only, non-nullable Guid.
 */
using System;

namespace QuareVel.PatientManagement.Contracts.Model
{
    public interface IProvidePatientReference
    {
        Guid PatientId { get; }
    }
}
