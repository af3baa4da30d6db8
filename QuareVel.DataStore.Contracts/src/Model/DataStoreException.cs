/*
 * Defines an exception type derived from ApplicationException that adds no state; each of its
 * constructors only forwards its arguments to the matching base constructor.
 */
using System;

namespace QuareVel.DataStore.Contracts.Model
{
  public class DataStoreException : ApplicationException
  {

    public DataStoreException()
    {
    }

    public DataStoreException(string message) : base(message)
    {
    }

    public DataStoreException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public DataStoreException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
  }
}
