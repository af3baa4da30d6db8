using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset
{
    using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;

    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add an <see cref="InstrumentMeasurementPreset"/>.
    /// </summary>
    // ######################################################################
    public interface IAddInstrumentMeasurementPresetDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="InstrumentMeasurementPreset"/>.
        /// </summary>
        // ######################################################################
        void AddInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="InstrumentMeasurementPreset"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken);
    }
}
