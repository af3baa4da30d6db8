/*
 * Holds result entities grouped by their runtime type, with one entry per registered type in a
 * concurrent dictionary that the result-set extension methods register and fill. Enumerating the
 * set yields the registered types.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace QuareVel.DataExchangeManagement.Model.DataExchangeResultSets
{
    public class DataExchangeResultSet : IEnumerable<Type>
    {
        internal readonly ConcurrentDictionary<Type, DataExchangeResultSetEntity> ResultSets;

        public DataExchangeResultSet()
        {
            ResultSets = new ConcurrentDictionary<Type, DataExchangeResultSetEntity>();
        }

        public IEnumerator<Type> GetEnumerator()
        {
            return ResultSets.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
