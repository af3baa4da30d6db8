using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations
{
    /// <summary>
    /// Associates a predefined tag with a reference.
    /// </summary>
    public interface IAddPredefinedTagAssociationDataAccessService
    {
        void Add(PredefinedTagAssociation predefinedTagAssociation);
        Task AddAsync(PredefinedTagAssociation predefinedTagAssociation, CancellationToken cancellationToken);
    }
}
