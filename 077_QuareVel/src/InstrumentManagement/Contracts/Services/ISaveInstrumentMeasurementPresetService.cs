using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Services;

/// <summary>
/// Service to save/edit an device measurement presetting
/// </summary>
/// <remarks>
/// For device settings please also refer the <see cref="IDeleteInstrumentMeasurementPresetService"/>
/// </remarks>
public interface ISaveInstrumentMeasurementPresetService
{
    (bool justAdded, Guid? instrumentMeasurementPresetId) AddInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset);
    /// <summary>
    /// Returns whether the preset was added, plus its identifier if available.
    /// </summary>
    Task<(bool justAdded, Guid? instrumentMeasurementPresetId)> AddInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken);

    (bool justUpdated, Guid? instrumentMeasurementPresetId) UpdateInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset);
    /// <summary>
    /// Returns whether the preset was updated, plus its identifier if available.
    /// </summary>
    Task<(bool justUpdated, Guid? instrumentMeasurementPresetId) > UpdateInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken);
}
