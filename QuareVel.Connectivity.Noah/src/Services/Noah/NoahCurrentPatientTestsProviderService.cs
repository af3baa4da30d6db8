/*
 * Lists the current patient's Noah actions that belong to this module, paired with the session
 * each came from. Registration data supplies the manufacturer and module ids, and the patient
 * comes from the current-patient service, which may try to set a patient itself. An empty list,
 * never null, is returned when there is no patient, no sessions, or no matching actions.
 */
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Model;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = Himsa.Noah.Modules.Action;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahCurrentPatientTestsProviderService : IProvideCurrentNoahPatientTestsService
    {
        private readonly IProvideNoahRegistrationInformationService _noahRegistrationInformationService;
        private readonly IProvideCurrentNoahPatientService _noahCurrentPatientService;

        public NoahCurrentPatientTestsProviderService([NotNull] IProvideNoahRegistrationInformationService noahRegistrationInformationService, [NotNull] IProvideCurrentNoahPatientService noahCurrentPatientService)
        {
            if (noahRegistrationInformationService == null) throw new ArgumentNullException(nameof(noahRegistrationInformationService));
            if (noahCurrentPatientService == null) throw new ArgumentNullException(nameof(noahCurrentPatientService));

            _noahRegistrationInformationService = noahRegistrationInformationService;
            _noahCurrentPatientService = noahCurrentPatientService;
        }

        public IEnumerable<NoahActionInformation> Get()
        {
            List<NoahActionInformation> result = new List<NoahActionInformation>();

            // Fetched before the patient check, so the registration service is called on every
            // invocation, even when an empty result follows.
            RegistrationData noahRegistrationInformation = _noahRegistrationInformationService.Get();

            Patient noahPatient = _noahCurrentPatientService.GetCurrentPatient();

            if (noahPatient == null)
            {
                return result;
            }

            Sessions noahSessions = noahPatient.Sessions;

            if (noahSessions == null || !noahSessions.Any())
            {
                return result;
            }

            // Null sessions and null actions are skipped rather than failing the whole listing.
            foreach (Session noahSession in noahSessions)
            {
                if (noahSession == null)
                    continue;

                foreach (Action noahAction in noahSession.Actions)
                {
                    if (noahAction == null)
                        continue;

                    // Builds the combined module id, with the manufacturer id in the upper 16 bits
                    // and the module id added below. For example, manufacturer 3 and module 5 give
                    // 3 × 65536 + 5 = 196613. The value is the same for every action in the loop.
                    int moduleId = (noahRegistrationInformation.ManufacturerId << 16) + noahRegistrationInformation.ManufacturerModuleId;

                    // Actions written by other modules are left out.
                    if (noahAction.ModuleId != moduleId)
                    {
                        continue;
                    }

                    var information = new NoahActionInformation
                    {
                        NoahSession = noahSession,
                        NoahAction = noahAction,
                    };

                    result.Add(information);
                }
            }

            return result;
        }
    }
}
