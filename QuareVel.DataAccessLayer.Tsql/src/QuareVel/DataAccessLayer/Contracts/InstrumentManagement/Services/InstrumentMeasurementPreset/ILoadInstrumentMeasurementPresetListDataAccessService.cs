using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset
{
    using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;

    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="InstrumentMeasurementPreset"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadInstrumentMeasurementPresetListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads all measurement presets, or those of one preset type.
        /// </summary>
        // ######################################################################
        IEnumerable<InstrumentMeasurementPreset> LoadInstrumentMeasurementPresets(Guid? presetTypeId = null);

        // ######################################################################
        /// <summary>
        /// This method loads all measurement presets, or those of one preset type, asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<InstrumentMeasurementPreset>> LoadInstrumentMeasurementPresetsAsync(Guid? presetTypeId = null, CancellationToken cancellationToken = default);
    }
}
