/*
 * Returns the current Noah patient. If Noah reports none, it asks the API once to set a patient
 * and then reads the current patient again. Any exception is logged to the data-exchange log and
 * rethrown.
 */
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahCurrentPatientProviderService : IProvideCurrentNoahPatientService
    {
        private readonly IProvideNoahApiAccessService _noahModuleApi;

        public NoahCurrentPatientProviderService([NotNull] IProvideNoahApiAccessService noahModuleApi)
        {
            if (noahModuleApi == null) throw new ArgumentNullException(nameof(noahModuleApi));

            _noahModuleApi = noahModuleApi;
        }

        public Patient GetCurrentPatient()
        {
            Patient noahPatient;

            try
            {
                noahPatient = _noahModuleApi.CurrentPatient;

                if (noahPatient == null)
                {
                    // The patient id output is discarded; only the re-read of CurrentPatient
                    // afterwards decides the result.
                    _noahModuleApi.SetPatientByInfo(null /* does not matter */, out _);

                    noahPatient = _noahModuleApi.CurrentPatient;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while getting current Noah patient.");
                throw;
            }

            // Can still be null when setting a patient did not produce one, so callers must handle
            // null.
            return noahPatient;
        }

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
    }
}
