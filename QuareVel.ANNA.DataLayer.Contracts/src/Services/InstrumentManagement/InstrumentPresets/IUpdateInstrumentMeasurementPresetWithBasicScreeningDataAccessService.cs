namespace QuareVel.ANNA.DataLayer.Contracts.Services.InstrumentManagement.InstrumentPresets;

/// <summary>
/// Sets the category of the given instrument measurement presets to basic screening.
/// </summary>
public interface IUpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService
{
    Task UpdateAsync(IEnumerable<Guid> instrumentMeasurementPresetIds, CancellationToken cancellationToken);
}
