using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete instrument user associations.
    /// </summary>
    // ######################################################################
    public interface IDeleteInstrumentUserAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes all user associations of an instrument.
        /// </summary>
        // ######################################################################
        void DeleteInstrumentUserAssociationsByInstrumentId(Guid instrumentId);

        // ######################################################################
        /// <summary>
        /// This method deletes all user associations of an instrument asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteInstrumentUserAssociationsByInstrumentIdAsync(Guid instrumentId, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method deletes all instrument associations of a user.
        /// </summary>
        // ######################################################################
        void DeleteInstrumentUserAssociationsByUserId(Guid userId);

        // ######################################################################
        /// <summary>
        /// This method deletes all instrument associations of a user asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteInstrumentUserAssociationsByUserIdAsync(Guid userId, CancellationToken cancellationToken);
    }
}
