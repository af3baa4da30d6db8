/*
 * Gathers the tests stored in Noah for the open patient and marks which of them belongs to the
 * action Noah selected. The Noah records are converted into NoraTestEntity objects, and the
 * selection flag is set on each of them against the selected action id. The asynchronous variant
 * runs the same work on a thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Services
{
    /// <summary>
    /// The tests this module stored in Noah for the opened patient. The test of the action that
    /// Noah launched the module for is marked as the current selection.
    /// </summary>
    public class ExternalPatientTestsProviderService : IProvideExternalPatientTestsService
    {
        private readonly IProvideCurrentNoahPatientTestsService _noahPatientTestsService;
        private readonly IConvertTestFromNoahService _noahTestConverterService;
        private readonly IProvideSelectNoahActionId _selectedNoahActionService;

        public ExternalPatientTestsProviderService([NotNull] IProvideCurrentNoahPatientTestsService noahPatientTestsService,
            [NotNull] IConvertTestFromNoahService noahTestConverterService,
            [NotNull] IProvideSelectNoahActionId selectedNoahActionService)
        {
            if (noahPatientTestsService == null) throw new ArgumentNullException(nameof(noahPatientTestsService));
            if (noahTestConverterService == null) throw new ArgumentNullException(nameof(noahTestConverterService));
            if (selectedNoahActionService == null) throw new ArgumentNullException(nameof(selectedNoahActionService));

            _noahPatientTestsService = noahPatientTestsService;
            _noahTestConverterService = noahTestConverterService;
            _selectedNoahActionService = selectedNoahActionService;
        }

        public IEnumerable<NoraTestEntity> GetCurrentPatientTests()
        {
            // The selected action id is read once and compared against every converted test below.
            var selectedActionId = _selectedNoahActionService.Get();
            // SelectMany lets one Noah record yield any number of tests, including none. ToList is
            // needed: without it, each enumeration of a deferred query would convert the records
            // again, giving fresh objects and losing the flags set below.
            var tests = _noahPatientTestsService.Get().SelectMany(_noahTestConverterService.ConvertFromNoah).ToList();
            foreach (var test in tests)
            {
                // Each test is set explicitly, true on an id match and false otherwise, so no
                // earlier flag survives. When no test matches, none is marked.
                test.IsCurrentSelection = test.ExternalTestId == selectedActionId;
            }

            return tests;
        }

        public Task<IEnumerable<NoraTestEntity>> GetCurrentPatientTestsAsync(CancellationToken cancellationToken)
        {
            // Same threading as the synchronous call; cancellation only prevents the start.
            return Task.Run(GetCurrentPatientTests, cancellationToken);
        }

        public void Dispose()
        {
        }
    }
}
