/*
 * Satisfies the external-test storage contract by handing a patient's tests to the Noah store
 * service. The patient entity and test sequence are only checked for null here, and storing the
 * tests is delegated to the injected service.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.Connectivity.Noah.Services
{
    public class ExternalTestsStoreService : IStoreTestsExternallyService
    {
        /// <summary>
        /// The Noah-side store that converts the tests into Noah actions and appends them to the
        /// current session.
        /// </summary>
        private readonly IStoreExternalTestsToNoahService _noahTestStoreService;

        public ExternalTestsStoreService([NotNull]IStoreExternalTestsToNoahService noahTestStoreService)
        {
            if (noahTestStoreService == null) throw new ArgumentNullException(nameof(noahTestStoreService));
            _noahTestStoreService = noahTestStoreService;
        }

        /// <summary>
        /// Throws ArgumentNullException if either argument is null. The store call reports failures
        /// through its messages output rather than by throwing, so failures inside that store do
        /// not reach this caller.
        /// </summary>
        public void StorePatientTests(NoraPatientEntity noraPatientEntity, IEnumerable<ITestInformation> patientTests)
        {
            if (noraPatientEntity == null) throw new ArgumentNullException(nameof(noraPatientEntity));
            if (patientTests == null) throw new ArgumentNullException(nameof(patientTests));

            IEnumerable<string> noahMessages;
            _noahTestStoreService.Store(patientTests, out noahMessages);
        }
    }
}
