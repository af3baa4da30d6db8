/*
 * An optional instrument identifier as a nullable Guid.
 */
using System;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideInstrumentRegistrationInformation
    {
        Guid? InstrumentId { get; set; }
    }
}
