#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Connectivity.Noah.Model;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Verification;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Calendar.Contracts.Services;

#endregion




namespace QuareVel.Connectivity.Noah.Services
{
    /// <summary>
    /// Class encapsulates functionality to delete tests for
    /// the current patient (patient that is currently loaded in Noah).
    /// </summary>
    public class ExternalTestsDeletionService : IDeleteExternalTestsService, IDisposable
    {

        #region Fields

        /// <summary>
        /// Supplies the tests of the patient currently loaded in Noah, each paired with its Noah
        /// session and action.
        /// </summary>
        private readonly IProvideCurrentNoahPatientTestsService _currentNoahPatientTestsProviderService;

        private readonly IProvideDateTimeInformation _dateTimeService;

        private readonly IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce _acousticImmittanceTestVerificationService;

        private readonly IVerifyAudiogramTestTypeIsSupportedByNoahService _audiogramTestVerificationService;

        private bool _isDisposed;

        #endregion




        #region Constructors and Destructors

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="currentNoahPatientTestsProviderService">Instance implementing service that provides test information related to the patient currently loaded in the Noah application.</param>
        /// <param name="acousticImmittanceTestVerificationService">Service that is used to verify if an external test is an acoustic immittance test.</param>
        /// <param name="audiogramTestVerificationService">Service that is used to verify if an external test is an audiogram test.</param>
        /// <param name="dateTimeService">Service used for retrieving information about today's date...</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="currentNoahPatientTestsProviderService"/> is
        /// a null reference, then an <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="acousticImmittanceTestVerificationService"/> is
        /// a null reference, then an <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="audiogramTestVerificationService"/> is
        /// a null reference, then an <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="dateTimeService"/> is
        /// a null reference, then an <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        public ExternalTestsDeletionService([NotNull] IProvideCurrentNoahPatientTestsService currentNoahPatientTestsProviderService,
                                            [NotNull] IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce acousticImmittanceTestVerificationService,
                                            [NotNull] IVerifyAudiogramTestTypeIsSupportedByNoahService audiogramTestVerificationService,
                                            [NotNull] IProvideDateTimeInformation dateTimeService)
        {
            // All four dependencies are used on every deletion call, so a missing one is rejected
            // here rather than failing later.
            if (currentNoahPatientTestsProviderService == null)
                throw new ArgumentNullException("currentNoahPatientTestsProviderService");
            if (acousticImmittanceTestVerificationService == null)
                throw new ArgumentNullException("acousticImmittanceTestVerificationService");
            if (audiogramTestVerificationService == null)
                throw new ArgumentNullException("audiogramTestVerificationService");
            if (dateTimeService == null)
                throw new ArgumentNullException("dateTimeService");

            _currentNoahPatientTestsProviderService = currentNoahPatientTestsProviderService;
            _acousticImmittanceTestVerificationService = acousticImmittanceTestVerificationService;
            _audiogramTestVerificationService = audiogramTestVerificationService;
            _dateTimeService = dateTimeService;
        }

        #endregion




        #region Implementation of IDeleteExternalTestsService

        /// <summary>
        /// Method determines if tests are deletable.
        /// </summary>
        /// <param name="noraTestEntites">Entities in NORA database that are related to external tests. Could represent let's say a set of recent changes send by a NoraProduct in relation to external tests.</param>
        /// <returns>
        /// True if tests are deletable, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="noraTestEntites"/> is
        /// a null reference, then an <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        public bool AreTestsDeleteable(IEnumerable<NoraTestEntity> noraTestEntites)
        {
            if (noraTestEntites == null)
                throw new ArgumentNullException("noraTestEntites");

            // if there are no tests defined, then clearly there can't
            // be any deletable tests below....
            if (!noraTestEntites.Any())
                return false;
            // Materialized once so the date and type checks below walk the same snapshot instead
            // of enumerating the caller's sequence again.
            var noraTestEntities = noraTestEntites.ToList();

            // Date drops the time of day, so every test recorded today counts as today. For
            // example, with today at 00:00, a test dated yesterday at 23:59 is earlier and blocks
            // the whole batch. The checks are all-or-nothing: one historical or protected test
            // makes no test in the batch deletable.
            var today = _dateTimeService.Today.Date;
            // if there is atleast one test with a testdate that is before 'today',
            // then they can not be deleted because they are now historical tests.
            if (noraTestEntities.Any(nt => nt.TestDate < today))
                return false;

            // if there is atleast one acoustic immittance or audiogram test,
            // then none of the external tests can be deleted.
            if (noraTestEntities.Any(t => _acousticImmittanceTestVerificationService.IsAccousticImmittanceTest(t.TestInformation) ||
                                          _audiogramTestVerificationService.IsAudiogramTest(t.TestInformation)))
                return false;


            // if we made it this far, then all the tests are deletable...
            return true;
        }


        /// <summary>
        /// Method initiates deletion of externally defined tests.
        /// </summary>
        /// <remarks>
        /// The Noah application is also updated to reflect deleted external tests.
        /// </remarks>
        /// <example>
        /// If a NoraProduct updates NOrAs test data (test information)
        /// to reflect that no external tests are associated
        /// any longer with the sessions in question, then this method initiates
        /// deletion of tests in Noah related to the sessions in question.
        /// </example>
        /// <param name="noraTestEntites">Entities in NORA database that are related to external tests. Could represent let's say a set of recent changes send by a NoraProduct in relation to external tests.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="noraTestEntites"/> is
        /// a null reference, then an <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        public void DeleteTestsOfCurrentPatient(IEnumerable<NoraTestEntity> noraTestEntites)
        {
            if (noraTestEntites == null)
                throw new ArgumentNullException("noraTestEntites");

            // if there are no tests defined, then clearly there can't
            // be any deletable tests below....
            var noraTestEntities = noraTestEntites.ToList();
            // An empty batch returns before AreTestsDeleteable, which would also answer false for
            // it.
            if (!noraTestEntities.Any())
                return;

            // The deletability rules are checked again here, so callers cannot remove tests that
            // AreTestsDeleteable would refuse.
            if (!AreTestsDeleteable(noraTestEntities))
                return;

            // Duplicate ids do no harm because they are only used for the Contains lookup below.
            var externalTestIds = noraTestEntities.Select(nte => nte.ExternalTestId).ToArray();
            if(!externalTestIds.Any())
                return;

            // get current patient test info
            var currentNoahPatientTestInfo = _currentNoahPatientTestsProviderService.Get().ToList();
            // Without a loaded patient or any tests for it, there is nothing to match against.
            if(currentNoahPatientTestInfo == null || !currentNoahPatientTestInfo.Any())
                return;

            // Removal changes the session's Actions collection, not the list being iterated, so
            // the loop sees no change. Actions whose id is not in the batch are left untouched.
            foreach (var currentTestInfo in currentNoahPatientTestInfo)
            {
                // Entries without an action or a session are skipped rather than throwing, so one
                // incomplete entry does not stop the others from being deleted.
                if(currentTestInfo?.NoahAction == null || currentTestInfo.NoahSession == null)
                    continue;

                // delete the test in question...
                if (externalTestIds.Contains(currentTestInfo.NoahAction.Id))
                    currentTestInfo.NoahSession.Actions.Remove(currentTestInfo.NoahAction.Id);
            }
        }
        #endregion



        #region Implementation of IDisposable

        /// <summary>
        /// Dispose of resources acquired by type.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// No resources are held. This only records the disposed state, so repeated calls do
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
        }

        #endregion
    }
}
