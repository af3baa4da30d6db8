/*
 * Converts external tests into Noah actions and appends them to the current Noah session. The
 * converter produces the actions and the appender adds them to the session the provider reports as
 * current. Conversion and append errors are not thrown; each caught exception's message is
 * returned through noahMessages instead.
 */
using Himsa.Noah.Modules;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = Himsa.Noah.Modules.Action;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahPatientTestStoreService : IStoreExternalTestsToNoahService
    {
        private readonly IExternalTestToNoahActionConverterService _externalTestToNoahConverterService;
        private readonly IAddActionsToCurrentNoahSessionService _noahSessionAppenderService;
        private readonly IProvideCurrentNoahSession _noahSessionProviderService;

        public NoahPatientTestStoreService([NotNull]IExternalTestToNoahActionConverterService externalTestToNoahConverterService,
            [NotNull]IAddActionsToCurrentNoahSessionService noahSessionAppenderService,
            [NotNull]IProvideCurrentNoahSession noahSessionProviderService)
        {
            if (externalTestToNoahConverterService == null) throw new ArgumentNullException(nameof(externalTestToNoahConverterService));
            if (noahSessionAppenderService == null) throw new ArgumentNullException(nameof(noahSessionAppenderService));
            if (noahSessionProviderService == null) throw new ArgumentNullException(nameof(noahSessionProviderService));

            _externalTestToNoahConverterService = externalTestToNoahConverterService;
            _noahSessionAppenderService = noahSessionAppenderService;
            _noahSessionProviderService = noahSessionProviderService;
        }

        /// <summary>
        /// On an empty test sequence it returns at once with an empty message list. It throws
        /// ArgumentNullException only when tests is null.
        /// </summary>
        public int Store(IEnumerable<ITestInformation> tests, out IEnumerable<string> noahMessages)
        {
            if (tests == null) throw new ArgumentNullException(nameof(tests));

            var testList = tests.ToList();

            // Assigned up front so the out parameter is set on the early-return path.
            noahMessages = new List<string>();

            List<string> localNoahMessages = new List<string>();

            if (!testList.Any())
            {
                return 0;
            }

            int result = 0;

            try
            {
                List<Action> noahActions = _externalTestToNoahConverterService.ConvertToNoah<System.Action>(testList).ToList();

                if (noahActions != null && noahActions.Any())
                {
                    // The first converted action is appended by itself in its own AddRange call.
                    var actions = new List<Action>
                    {
                        noahActions.FirstOrDefault()
                    };

                    _noahSessionAppenderService.AddRange(actions);

                    // Any remaining actions are appended in a second call once the first element
                    // has been removed. For three converted actions, one is added first and then
                    // two.
                    if (noahActions.Count > 1)
                    {
                        var session = _noahSessionProviderService.Get();
                        var existingActions = session.Actions;

                        noahActions.RemoveAt(0);

                        _noahSessionAppenderService.AddRange(noahActions);
                    }
                }
            }
            catch (Exception e)
            {
                // The first exception ends the attempt. Actions already appended before it stay in
                // the session, and only the message is reported.
                localNoahMessages.Add(e.Message);
            }

            noahMessages = localNoahMessages;

            return result;
        }
    }
}
