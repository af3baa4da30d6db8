/*
 * Declares a parameterless factory call that returns an Instrument.
 */
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Services;

public interface IProvideInstrumentFactoryService
{
    Instrument Create();
}
