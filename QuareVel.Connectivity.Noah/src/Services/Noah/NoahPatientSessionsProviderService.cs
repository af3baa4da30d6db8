/*
 * Returns the sessions of the current Noah patient. It yields null, not an empty sequence, when no
 * current patient is available. The patient lookup may itself try to set a patient in Noah first.
 */
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Collections.Generic;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahPatientSessionsProviderService : IProvideCurrentPatientSessionsService
    {
        private readonly IProvideCurrentNoahPatientService _currentNoahPatientProviderService;

        public NoahPatientSessionsProviderService([NotNull]IProvideCurrentNoahPatientService currentNoahPatientProviderService)
        {
            if (currentNoahPatientProviderService == null) throw new ArgumentNullException(nameof(currentNoahPatientProviderService));

            _currentNoahPatientProviderService = currentNoahPatientProviderService;
        }

        public IEnumerable<Session> Get()
        {
            return _currentNoahPatientProviderService.GetCurrentPatient()?.Sessions;
        }
    }
}
