/*
 * Declares a client with a settable name and an optional signature Guid.
 */
using System;

namespace QuareVel.DataExchange.Model
{
    public interface IDataExchangeClient
    {
        string Name { get; set; }
        Guid? ClientSignature { get; set; }
    }
}
