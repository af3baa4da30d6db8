/*
 * Reports the id of the Noah action this module was launched with, read from the launch
 * information. It returns null when there is no launch info or the launch names no action.
 */
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using System;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahCurrentSelectedActionProviderService : IProvideSelectNoahActionId
    {
        private readonly IProvideNoahApiAccessService _noahModuleApi;

        public NoahCurrentSelectedActionProviderService([NotNull]IProvideNoahApiAccessService noahModuleApi)
        {
            if (noahModuleApi == null) throw new ArgumentNullException(nameof(noahModuleApi));
            _noahModuleApi = noahModuleApi;
        }

        public int? Get()
        {
            var launchInfo = _noahModuleApi.GetLaunchInfo();
            int? id = launchInfo?.Action?.Id;
            return id;
        }
    }
}
