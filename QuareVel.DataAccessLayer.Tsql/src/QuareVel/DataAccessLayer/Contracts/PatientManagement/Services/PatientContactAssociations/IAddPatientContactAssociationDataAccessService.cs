using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations
{
    /// <summary>
    /// Adds an association between a patient and a contact.
    /// </summary>
    public interface IAddPatientContactAssociationDataAccessService
    {
        void Add(PatientContactAssociation patientContactAssociation);
        Task AddAsync(PatientContactAssociation patientContactAssociation, CancellationToken cancellationToken);
    }
}
