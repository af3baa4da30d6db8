/*
 * Creates a sub-report instance by looking up the type registered for the given sub-report
 * information and resolving that type from the container. When no type is registered, or the
 * registered type is null, it returns false and a null instance.
 */
namespace QuareVel.UserInterface.Reports.DevExpress.Services
{
    using System;
    using IoC.Contracts.Services;
    using UserInterface.Contracts.Reports.Services;
    using UserInterface.Model.Reports.SubReports;

    #region Usings

    #endregion

    internal class SubReportCreationService : IProvideSubReportCreationService
    {
        private readonly ITypeResolverService _typeResolverService;
        private readonly IProvideSubReportRegistrationService _subReportRegistrationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SubReportCreationService" /> class.
        /// </summary>
        /// <param name="typeResolverService">The type resolver service.</param>
        public SubReportCreationService(ITypeResolverService typeResolverService, IProvideSubReportRegistrationService subReportRegistrationService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _subReportRegistrationService = subReportRegistrationService ?? throw new ArgumentNullException(nameof(subReportRegistrationService));
        }

        public bool TryCreate<T>(SubReportInformation subReportInformation, out T reportInstance)
            where T : class
        {
            // A failed lookup and a lookup that yields a null type are both treated as not
            // registered.
            if (!_subReportRegistrationService.TryGet(subReportInformation, out Type subReportType) || subReportType == null)
            {
                reportInstance = null;
                return false;
            }

            // A true result only means a type was found. The instance is null when the resolved
            // object is not a T, so callers also need to check it.
            reportInstance = _typeResolverService.Resolve(subReportType) as T;
            return true;
        }
    }
}
