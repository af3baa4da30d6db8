/*
 * Defines an exception derived from DataExchangeException whose four constructors pass their
 * arguments straight to the base; the protected one takes SerializationInfo for deserialization,
 * and DebuggerDisplay shows the message and inner exception.
 */
using QuareVel.DataExchange.Model;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange.Stream
{
    [DebuggerDisplay("Message: {Message} InnerException: {InnerException}")]
    public class DataExchangeStreamException : DataExchangeException
    {
        public DataExchangeStreamException()
            : base()
        {
        }

        public DataExchangeStreamException(String message)
            : base(message)
        {
        }

        public DataExchangeStreamException(String message, Exception inner)
            : base(message, inner)
        {
        }

        protected DataExchangeStreamException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
