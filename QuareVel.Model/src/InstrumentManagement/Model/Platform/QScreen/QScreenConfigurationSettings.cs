/*
 * Carries only the open session concept setting that IProvideSessionConceptSettings requires, for
 * QScreen devices.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen;

using QuareVel.InstrumentManagement.Contracts.Model;

public class QScreenConfigurationSettings : IProvideSessionConceptSettings
{
    /// <inheritdoc />
    public OpenSessionConceptType OpenSessionConcept { get; set; }
}
