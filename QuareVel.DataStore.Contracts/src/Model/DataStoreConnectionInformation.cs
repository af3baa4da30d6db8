/*
 * Holds what is needed to reach one data store: its id, a provider id, a connection string and a
 * protection flag, plus a copy constructor that duplicates all four values.
 */
using System;

namespace QuareVel.DataStore.Contracts.Model
{
  public class DataStoreConnectionInformation
  {
    public Guid DataStoreId { get; set; }
    public Guid ProviderId { get; set; }
    public string ConnectionString { get; set; }
    public bool IsProtected { get; set; }

    public DataStoreConnectionInformation()
    {
    }

    /// <summary>
    /// Copies each property one by one; ConnectionString is an immutable string, so the copy and
    /// the source can't change each other afterwards.
    /// </summary>
    public DataStoreConnectionInformation(DataStoreConnectionInformation connectionInformation)
    {
      if (connectionInformation == null) throw new ArgumentNullException(nameof(connectionInformation));

      DataStoreId = connectionInformation.DataStoreId;
      ProviderId = connectionInformation.ProviderId;
      ConnectionString = connectionInformation.ConnectionString;
      IsProtected = connectionInformation.IsProtected;
    }
  }
}
