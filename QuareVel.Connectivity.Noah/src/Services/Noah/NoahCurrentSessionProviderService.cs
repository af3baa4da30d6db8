using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using System;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    /// <summary>
    /// Returns Noah's current session straight from the API wrapper. The result may be null when no
    /// session is active, and callers such as the action appender check for that.
    /// </summary>
    public class NoahCurrentSessionProviderService : IProvideCurrentNoahSession
    {
        private readonly IProvideNoahApiAccessService _noahModuleApi;

        public NoahCurrentSessionProviderService([NotNull]IProvideNoahApiAccessService noahModuleApi)
        {
            if (noahModuleApi == null) throw new ArgumentNullException(nameof(noahModuleApi));
            _noahModuleApi = noahModuleApi;
        }

        public Session Get()
        {
            return _noahModuleApi?.CurrentSession;
        }
    }
}
