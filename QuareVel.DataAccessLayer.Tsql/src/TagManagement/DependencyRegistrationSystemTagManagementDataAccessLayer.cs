/*
 * Registers the tag-management data-access implementations with the container. Each free-tag,
 * predefined-tag-association and predefined-tag contract is paired with its T-SQL service, and
 * every registration uses lifetime-scope lifetime. The method only records mappings and resolves
 * nothing, so it must run during container setup, before any of these contracts is requested.
 */
using QuareVel.DataAccessLayer.Tsql.TagManagement.FreeTags;
using QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTagAssociations;
using QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTags;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement
{
    /// <summary>
    /// Dependency registration for the tag management service.
    /// </summary>
    internal static class DependencyRegistrationSystemTagManagementDataAccessLayer
    {
        /// <summary>
        /// Registers the services for the tag control.
        /// </summary>
        /// <param name="typeRegistrationService">A type registration service.</param>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // free tags
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.FreeTags.IAddFreeTagDataAccessService, AddFreeTagDataAccessService>();
            // Delete and load for free tags follow the same contract-to-implementation pattern.
            // The contracts are fully qualified because the using directives bring in only the
            // implementation namespaces.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.FreeTags.IDeleteFreeTagDataAccessService, DeleteFreeTagDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.FreeTags.ILoadFreeTagsDataAccessService, LoadFreeTagsDataAccessService>();

            // predefined tag associations
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.PredefinedTagAssociations.ILoadPredefinedTagAssociationDataAccessService, LoadPredefinedTagAssociationDataAccessService>();
            // Add and delete for associations sit next to load, so one lifetime scope hands the
            // same instance of each service to every consumer inside it.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.PredefinedTagAssociations.IAddPredefinedTagAssociationDataAccessService, AddPredefinedTagAssociationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.PredefinedTagAssociations.IDeletePredefinedTagAssociationDataAccessService, DeletePredefinedTagAssociationDataAccessService>();

            // predefined tags
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.PredefinedTags.ILoadPredefinedTagDataAccessService, LoadPredefinedTagsDataAccessService>();
            // Predefined tags get a load service and an add service here; this method registers no
            // delete or update contract for them.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.TagManagement.Services.PredefinedTags.IAddPredefinedTagDataAccessService, AddPredefinedTagDataAccessService>();
        }
    }
}
