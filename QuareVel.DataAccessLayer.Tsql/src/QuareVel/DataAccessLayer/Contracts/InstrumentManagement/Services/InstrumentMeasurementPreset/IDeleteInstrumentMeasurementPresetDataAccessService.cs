using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete an instrument measurement preset.
    /// </summary>
    // ######################################################################
    public interface IDeleteInstrumentMeasurementPresetDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes the measurement preset with the given ID.
        /// </summary>
        // ######################################################################
        void DeleteInstrumentMeasurementPreset(Guid instrumentMeasurementPresetId);

        // ######################################################################
        /// <summary>
        /// This method deletes the measurement preset with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteInstrumentMeasurementPresetAsync(Guid instrumentMeasurementPresetId, CancellationToken cancellationToken);
    }
}
