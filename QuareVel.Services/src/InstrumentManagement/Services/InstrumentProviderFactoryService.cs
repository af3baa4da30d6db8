namespace QuareVel.InstrumentManagement.Services;

using System;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;

/// <summary>
/// Implements the <see cref="IProvideInstrumentFactoryService" />.
/// </summary>
/// <seealso cref="IProvideInstrumentFactoryService" />
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class InstrumentProviderFactoryService : IProvideInstrumentFactoryService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    #region IProvideInstrumentFactoryService Members

    /// <summary>Creates a new instrument entity with properly initialized default values.</summary>
    /// <returns>A new instrument model instance.</returns>
    public Instrument Create() =>
        new()
        {
            Id = Guid.NewGuid(),
        };

    #endregion
}
