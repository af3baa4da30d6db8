using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset
{
    using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;

    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change an <see cref="InstrumentMeasurementPreset"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeInstrumentMeasurementPresetDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes an <see cref="InstrumentMeasurementPreset"/>.
        /// </summary>
        // ######################################################################
        void ChangeInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset);

        // ######################################################################
        /// <summary>
        /// This method changes an <see cref="InstrumentMeasurementPreset"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken);
    }
}
