/*
 * Keeps a list of connection entries looked up by DataStoreId, plus an optional fallback id. The
 * array property replaces or snapshots the whole list, while the indexer reads or replaces a
 * single entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.DataStore.Contracts.Model
{
  public class DataStoreConnectionInformationSection
  {
    private List<DataStoreConnectionInformation> _dataStoreConnections = new();

    public Guid? FallbackConnectionDataStoreId { get; set; } = null!;

    public DataStoreConnectionInformation[] DataStoreConnections
    {
      // Builds a new array on each read, so editing the returned array never changes the stored
      // list.
      get => _dataStoreConnections?.ToArray() ?? new DataStoreConnectionInformation[0];
      set
      {
        // A null assignment leaves an empty list, not a null one.
        _dataStoreConnections = new();
        if (value == null) return;

        _dataStoreConnections.AddRange(value);
      }
    }

    public DataStoreConnectionInformation this[Guid dataStoreId]
    {
      // Returns null when no entry has this id.
      get => _dataStoreConnections?.FirstOrDefault(x => x?.DataStoreId == dataStoreId);
      set
      {
        // Removes only the first entry with the same id, then appends, so the new entry always
        // ends up last in the list.
        DataStoreConnectionInformation? entry = _dataStoreConnections?.FirstOrDefault(x => x?.DataStoreId == value?.DataStoreId);
        if (entry != null) _dataStoreConnections.Remove(entry);

        _dataStoreConnections?.Add(value);
      }
    }
  }
}
