/*
 * Exception type for data access failures, built on ApplicationException; each constructor passes
 * its arguments straight to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace PATH.Database.Contracts.Model;

public class DataAccessException : ApplicationException
{
    public DataAccessException() : base() { }

    public DataAccessException(string message) : base(message) { }

    /// <summary>
    /// Keeps the underlying cause as InnerException.
    /// </summary>
    public DataAccessException(string message, Exception innerException) : base(message, innerException) { }

    protected DataAccessException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}
