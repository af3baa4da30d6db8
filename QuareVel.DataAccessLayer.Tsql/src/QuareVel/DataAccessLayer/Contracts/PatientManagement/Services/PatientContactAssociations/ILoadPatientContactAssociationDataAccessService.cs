/*
 * Defines how to load the PatientContactAssociation records for many patients at once, limited to
 * the given contact relation types, either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations
{
    /// <summary>
    /// Loads the contact associations of patients with the given relation types.
    /// </summary>
    public interface ILoadPatientContactAssociationDataAccessService
    {
        /// <summary>
        /// Both filters are collections and neither is marked nullable, which differs from the
        /// contact-address association loader.
        /// </summary>
        IEnumerable<PatientContactAssociation> LoadByPatientIds(IEnumerable<Guid> patientIds, IEnumerable<ContactRelationType> contactRelationTypes);
        Task<IEnumerable<PatientContactAssociation>> LoadByPatientIdsAsync(IEnumerable<Guid> patientIds, IEnumerable<ContactRelationType> contactRelationTypes, CancellationToken cancellationToken);
    }
}
