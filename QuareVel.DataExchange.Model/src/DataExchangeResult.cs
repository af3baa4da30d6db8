/*
 * Immutable outcome of an operation: a success flag and an optional message id, which is null
 * unless the caller passes one.
 */
using System;

namespace QuareVel.DataExchange.Model
{
    public class DataExchangeResult
    {
        public bool IsOperationSuccessful {get; }
        public Guid? MessageId { get; }

        public DataExchangeResult(bool isOperationSuccessful, Guid? messageId = null)
        {
            IsOperationSuccessful = isOperationSuccessful;
            MessageId = messageId;
        }
    }
}
