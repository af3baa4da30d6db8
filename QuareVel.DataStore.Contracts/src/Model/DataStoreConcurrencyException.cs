/*
 * Defines an exception type derived from ApplicationException that adds no state; each of its four
 * constructors, including the serialization one, only passes its arguments to the matching base
 * constructor.
 */
using System;

namespace QuareVel.DataStore.Contracts.Model
{
  public class DataStoreConcurrencyException : ApplicationException
  {
    public DataStoreConcurrencyException()
    {
    }

    public DataStoreConcurrencyException(string message) : base(message)
    {
    }

    public DataStoreConcurrencyException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public DataStoreConcurrencyException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
  }
}
