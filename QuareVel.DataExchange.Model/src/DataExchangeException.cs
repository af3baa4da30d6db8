/*
 * Exception type for data exchange failures; its four constructors, including the protected
 * serialization one, pass their arguments straight to Exception without adding state.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange.Model
{
    public class DataExchangeException: Exception
    {
        public DataExchangeException() : base() { }
        public DataExchangeException(string message) : base(message) { }
        public DataExchangeException(string message, Exception inner) : base(message, inner) { }
        protected DataExchangeException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
