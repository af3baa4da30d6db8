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
    (bool success, Guid? errorId) AddInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset);
    /// <summary>
    /// Returns whether the preset was added, plus its identifier if available.
    /// </summary>
    Task<(bool success, Guid? errorId)> AddInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken);

    (bool success, Guid? errorId) UpdateInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset);
    /// <summary>
    /// Returns whether the preset was updated, plus its identifier if available.
    /// </summary>
    Task<(bool success, Guid? errorId)> UpdateInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken);
}
