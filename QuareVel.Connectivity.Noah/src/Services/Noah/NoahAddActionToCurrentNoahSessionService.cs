/*
 * Appends Noah actions to whichever session the injected provider reports as current. Actions are
 * added one at a time; the first failure is logged to the data-exchange log and rethrown. Actions
 * added before that failure stay in the session.
 */
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;
using System.Linq;
using Action = Himsa.Noah.Modules.Action;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahAddActionToCurrentNoahSessionService : IAddActionsToCurrentNoahSessionService
    {
        private readonly IProvideCurrentNoahSession _noahSessionProviderService;

        public NoahAddActionToCurrentNoahSessionService([NotNull] IProvideCurrentNoahSession noahSessionProviderService)
        {
            if (noahSessionProviderService == null) throw new ArgumentNullException(nameof(noahSessionProviderService));

            _noahSessionProviderService = noahSessionProviderService;
        }

        /// <summary>
        /// Silently does nothing when there is no current session or the sequence is empty.
        /// </summary>
        public void AddRange(System.Collections.Generic.IEnumerable<Action> noahActions)
        {
            if (noahActions == null) throw new ArgumentNullException(nameof(noahActions));

            // The input is materialised once, so a lazy sequence is not enumerated twice by Any
            // and the loop.
            var actions = noahActions.ToArray();

            Session noahSession = _noahSessionProviderService.Get();

            if (noahSession != null && actions != null && actions.Any())
            {
                foreach (Action action in actions)
                {
                    try
                    {
                        noahSession.Actions.Add(action);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, "Failure while storing Noah action");
                        // The rethrow keeps the original stack trace and stops the loop, so later
                        // actions are not added.
                        throw;
                    }
                }
            }
        }

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
    }
}
