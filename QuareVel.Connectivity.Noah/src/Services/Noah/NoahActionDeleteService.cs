/*
 * Removes given Noah actions from every session of the current patient. Sessions come from the
 * injected provider, and actions are matched by Id, so the action objects passed in need not be
 * the same instances held by the sessions.
 */
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = Himsa.Noah.Modules.Action;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahActionDeleteService : IDeleteNoahActionsService
    {
        private readonly IProvideCurrentPatientSessionsService _currentNoahPatientSessionsProviderService;

        public NoahActionDeleteService([NotNull]IProvideCurrentPatientSessionsService currentNoahPatientSessionsProviderService)
        {
            if (currentNoahPatientSessionsProviderService == null) throw new ArgumentNullException(nameof(currentNoahPatientSessionsProviderService));
            _currentNoahPatientSessionsProviderService = currentNoahPatientSessionsProviderService;
        }

        /// <summary>
        /// Does nothing when the provider returns no session list. Null sessions are skipped, and
        /// ids that no session holds are ignored.
        /// </summary>
        public void Delete(IEnumerable<Action> noahActions)
        {
            if (noahActions == null) throw new ArgumentNullException(nameof(noahActions));

            // The list is materialised once, so the provider is queried a single time per call.
            var sessions = _currentNoahPatientSessionsProviderService.Get()?.ToList();

            if (sessions == null) return;

            var ids = noahActions.Select(n => n.Id).ToList();

            foreach (var session in sessions)
            {
                if (session == null) continue;

                // ToArray matters here: Intersect is lazy over session.Actions, and removing while
                // it is still being enumerated would change the collection mid-iteration.
                // Intersect also drops duplicate ids, so each id is removed at most once per
                // session.
                var actionIds = session.Actions.Select(p => p.Id).Intersect(ids).ToArray();

                foreach (var actionId in actionIds)
                {
                    session.Actions?.Remove(actionId);
                }
            }
        }
    }
}
