/*
 * Turns a module name into a view instance. At construction it captures the name-to-type mappings
 * and the application's branding once. ResolveViewType finds the first mapping whose name matches
 * and accepts its type only if the type resolver can build it with that branding or with no
 * branding. ResolveView then creates the instance, trying the branded registration first and the
 * unbranded one second. A null result covers both an unknown name and a type that neither
 * registration can build. GetViewTypeName runs the same list in reverse, from a type back to its
 * name.
 */
using DevExpress.Mvvm.UI;

using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using System;
using System.Collections.Generic;
using System.Linq;

using Model = QuareVel.ANNA.UserInterface.Models;
using IoC = QuareVel.IoC.Contracts.Services;

using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Services
{
    public class FrameNavigationServiceViewLocatorService : IFrameNavigationServiceViewLocatorService, IViewLocator
    {
        /// <summary>
        /// Creates every view. Each request goes first to the branded registration and then to the
        /// unbranded one.
        /// </summary>
        private readonly IoC::ITypeResolverService _typeResolverService;
        /// <summary>
        /// Filled once in the constructor and searched with FirstOrDefault on each lookup. When
        /// names or types repeat, the earliest mapping wins.
        /// </summary>
        private readonly IEnumerable<ModuleNameTypeMapping> _moduleNameTypeMappings;
        /// <summary>
        /// Read once at construction, so the branding used for every later resolution is the one in
        /// effect when this service was built.
        /// </summary>
        private readonly ApplicationBranding _applicationBranding;

        /// <summary>
        /// All three dependencies are required. The mapping and system information services are
        /// used only here, so they are checked first and not stored.
        /// </summary>
        public FrameNavigationServiceViewLocatorService(IProvideModuleNameTypeMappingService moduleNameTypeMappingService, IoC::ITypeResolverService typeResolverService,
            IApplicationSystemInformationService applicationInformationService)
        {
            if (moduleNameTypeMappingService == null)
            {
                throw new ArgumentNullException(nameof(moduleNameTypeMappingService));
            }
            if (applicationInformationService == null)
            {
                throw new ArgumentNullException(nameof(applicationInformationService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _moduleNameTypeMappings = moduleNameTypeMappingService.GetModuleNameTypeMappings();
            _applicationBranding = applicationInformationService.Get().ApplicationBranding;
        }

        /// <summary>
        /// Example: if a mapped type is registered both for the current branding and without
        /// branding, the branded instance is returned. If it is registered only without branding,
        /// the unbranded one is used. If it is registered under neither, the result is null.
        /// </summary>
        public object ResolveView(string name)
        {
            var type = ResolveViewType(name);

            if (type == null)
            {
                return null;
            }

            if (CanResolveViewTypeByBranding(type, _applicationBranding))
            {
                return ResolveViewTypeByBranding(type, _applicationBranding);
            }

            if (CanResolveViewType(type))
            {
                return ResolveViewType(type);
            }

            return null;
        }

        /// <summary>
        /// The name match uses string equality, so it is ordinal and case-sensitive. A null name
        /// can only match a mapping whose Name is null.
        /// </summary>
        public Type ResolveViewType(string name)
        {
            var mapping = _moduleNameTypeMappings.FirstOrDefault(mapping => mapping.Name == name);
            var type = mapping?.Type;
            if (type == null)
            {
                return null;
            }
            // Rejecting types the resolver cannot build means callers never receive a Type that
            // ResolveView would then fail to create.
            if (!CanResolveViewTypeByBranding(type, _applicationBranding) && !CanResolveViewType(type))
            {
                return null;
            }
            return type;
        }

        /// <summary>
        /// Compares Type references, so a derived or base type of a mapped type does not match.
        /// Returns null when no mapping holds this type.
        /// </summary>
        public string GetViewTypeName(Type type)
        {
            var mapping = _moduleNameTypeMappings.FirstOrDefault(mapping => mapping.Type == type);
            return mapping?.Name;
        }

        private bool CanResolveViewTypeByBranding(Type type, ApplicationBranding applicationBranding)
        {
            return _typeResolverService.IsResolvable(type, applicationBranding);
        }

        private bool CanResolveViewType(Type type)
        {
            // Passes null in place of a branding to query the registration that is not tied to any
            // branding.
            return _typeResolverService.IsResolvable(type, null);
        }

        private object ResolveViewTypeByBranding(Type type, ApplicationBranding applicationBranding)
        {
            return _typeResolverService.Resolve(type, applicationBranding);
        }

        private object ResolveViewType(Type type)
        {
            // The null branding mirrors CanResolveViewType, so the check and the creation look at
            // the same registration.
            return _typeResolverService.Resolve(type, null);
        }
    }
}
