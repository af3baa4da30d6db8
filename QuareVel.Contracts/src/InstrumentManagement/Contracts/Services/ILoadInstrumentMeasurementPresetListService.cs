/*
 * Declares loading InstrumentMeasurementPreset items as a plain IEnumerable with no success
 * wrapper around it. One pair of calls loads every preset, and the other loads only presets of a
 * given preset type id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Services;

/// <summary>
/// Service to load a list of authorized instrument measurement presets
/// </summary>
public interface ILoadInstrumentMeasurementPresetListService
{
    IEnumerable<InstrumentMeasurementPreset> Load();
    Task<IEnumerable<InstrumentMeasurementPreset>> LoadAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Narrows the load to a single preset type Guid.
    /// </summary>
    IEnumerable<InstrumentMeasurementPreset> LoadByPresetTypeId(Guid presetTypeId);
    Task<IEnumerable<InstrumentMeasurementPreset>> LoadByPresetTypeIdAsync(Guid presetTypeId, CancellationToken cancellationToken);
}
