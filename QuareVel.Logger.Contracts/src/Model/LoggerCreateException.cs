/*
 * Exception type that adds no state of its own: each constructor passes the message, inner
 * exception or serialization data straight to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.Logger.Contracts.Model;

public class LoggerCreateException : Exception
{
    public LoggerCreateException() { }

    public LoggerCreateException(string message) : base(message) { }

    public LoggerCreateException(string message, Exception inner) : base(message, inner) { }

    /// <summary>
    /// Standard serialization constructor that rebuilds the base Exception's fields from the
    /// serialized data.
    /// </summary>
    protected LoggerCreateException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
}
