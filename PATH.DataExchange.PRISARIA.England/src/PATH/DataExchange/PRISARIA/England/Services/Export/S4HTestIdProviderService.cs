/*
 * Hands out sequential string ids per Guid for the life of one instance: the first unseen Guid
 * gets "1", the next "2", and a repeated Guid gets its earlier number back.
 */
using System;
using System.Collections.Generic;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

namespace PATH.DataExchange.PRISARIA.England.Services.Export
{
    internal class S4HTestIdProviderService : IS4HTestIdProviderService
    {
        public string GetS4HTestId (Guid id)
        {
            if (!_testIds.TryGetValue(id, out int newId))
            {
                newId = ++_currentMax;
                _testIds[id] = newId;
            }

            return Convert.ToString(newId);
        }

        private readonly Dictionary<Guid, int> _testIds = new Dictionary<Guid, int>();
        private int _currentMax;
    }
}
