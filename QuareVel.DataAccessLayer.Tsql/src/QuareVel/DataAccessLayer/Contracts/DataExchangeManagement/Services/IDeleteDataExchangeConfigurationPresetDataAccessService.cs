/*
 * Declares how a data exchange configuration preset is deleted by its ID, blocking or
 * asynchronously with cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services
{
    /// <summary>
    /// Deletes a data exchange configuration preset.
    /// </summary>
    public interface IDeleteDataExchangeConfigurationPresetDataAccessService
    {
        /// <summary>
        /// Needs only the preset's Guid, not the loaded preset.
        /// </summary>
        void DeleteDataExchangeConfigurationPreset(Guid presetId);
        Task DeleteDataExchangeConfigurationPresetAsync(Guid presetId, CancellationToken cancellationToken);
    }
}
