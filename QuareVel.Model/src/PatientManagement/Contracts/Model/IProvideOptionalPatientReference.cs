/*
 * An optional patient reference as a read-only nullable Guid.
 */
using System;

namespace QuareVel.PatientManagement.Contracts.Model
{
    public interface IProvideOptionalPatientReference
    {
        Guid? PatientId { get; }
    }
}
