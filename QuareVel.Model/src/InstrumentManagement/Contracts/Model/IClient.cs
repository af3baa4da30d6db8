/*
 * A client with a name and an optional signature Guid.
 */
using System;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IClient
    {
        string Name { get; set; }
        Guid? ClientSignature { get; set; }
    }
}
