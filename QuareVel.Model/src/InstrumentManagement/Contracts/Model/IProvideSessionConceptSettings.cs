/*
 * Exposes the device's open session concept choice.
 */
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideSessionConceptSettings
    {
        OpenSessionConceptType OpenSessionConcept { get; set; }
    }
}
