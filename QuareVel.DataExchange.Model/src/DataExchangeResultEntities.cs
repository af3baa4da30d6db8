/*
 * Extends the operation result with a sequence of entities and makes the result itself enumerable
 * by delegating to that sequence. Constructors without entities start from an empty list, so
 * enumerating those results yields nothing rather than failing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuareVel.DataExchange.Model
{
    public class DataExchangeResultEntities<T> : DataExchangeResult, IEnumerable<T>
    {
        public IEnumerable<T> Entities { get; set; }

        public DataExchangeResultEntities(bool isOperationSuccessful) : base(isOperationSuccessful)
        {
            Entities = new List<T>();
        }

        public DataExchangeResultEntities(bool isOperationSuccessful, Guid? messageId) : base(isOperationSuccessful, messageId)
        {
            Entities = new List<T>();
        }

        /// <summary>
        /// The given sequence is stored directly; passing null makes GetEnumerator throw
        /// NullReferenceException.
        /// </summary>
        public DataExchangeResultEntities(bool isOperationSuccessful, IEnumerable<T> entities) : base(isOperationSuccessful)
        {
            Entities = entities;
        }

        public DataExchangeResultEntities(bool isOperationSuccessful, Guid? messageId, IEnumerable<T> entities) : base(isOperationSuccessful, messageId)
        {
            Entities = entities;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
