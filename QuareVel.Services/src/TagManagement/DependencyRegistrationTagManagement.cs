/*
 * Registers the tag-management services with the container by mapping each contract to its
 * implementation in lifetime scope. It covers free tags, additional tag data, predefined tags,
 * predefined-tag associations and a seeding service. Register must run with a non-null
 * registration service before any of these contracts can be resolved.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.FreeTags;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Services;
using QuareVel.TagManagement.Services.FreeTags;
using QuareVel.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Services.PredefinedTags;

namespace QuareVel.TagManagement
{
    internal static class DependencyRegistrationTagManagement
    {
        /// <summary>
        /// Every registration uses the TryRegisterTypeAsLifetimeScope form. Two of them also pass a
        /// signature key, which separates them from the plain registrations.
        /// </summary>
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Fails fast, before any registration is made, so a null argument never leaves a
            // partly populated container.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddFreeTagsService, AddFreeTagsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFreeTagsService, LoadFreeTagsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveAdditionalTagDataService, SaveAdditionalTagDataService>();
            // Registers the same contract and implementation pair a second time under
            // Signatures.FactoryDefaultSettings. Consumers that resolve by that key get their own
            // registration, apart from the unkeyed one above.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveAdditionalTagDataService, SaveAdditionalTagDataService>(Signatures.FactoryDefaultSettings);

            // Load, add and delete services for associations between predefined tags and other
            // entities.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPredefinedTagAssociationService, LoadPredefinedTagAssociationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPredefinedTagAssociationService, AddPredefinedTagAssociationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePredefinedTagAssociationService, DeletePredefinedTagAssociationService>();

            // The implementation class name is plural while its contract name is singular.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPredefinedTagService, LoadPredefinedTagsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPredefinedTagService, AddPredefinedTagService>();

            // The contract comes from the ApplicationManagement module, so it is keyed with
            // ServiceSignature.PredefinedTagDataSeedingService. That keeps it apart from other
            // ISeedDataService registrations.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ApplicationManagement.Contracts.Services.ISeedDataService, SeedPredefinedTagsService>(ServiceSignature.PredefinedTagDataSeedingService);
        }
    }
}
