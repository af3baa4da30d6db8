/*
 * Records a modified date for each patient id, kept separately for patient data and for test data.
 */
using System;
using System.Collections.Generic;

namespace PATH.DataExchange.XML.Services.Export;

internal class MaxModifiedDatesContainer
{
    private readonly Dictionary<Guid, DateTime> _patientDates = [];
    private readonly Dictionary<Guid, DateTime> _testDates = [];

    internal void AddPatientDate(Guid patientId, DateTime maxModifiedDate)
    {
        // Indexer assignment overwrites, so the last date passed for a patient wins, not the
        // largest one.
        _patientDates[patientId] = maxModifiedDate;
    }

    internal void AddTestDate(Guid patientId, DateTime maxModifiedDate)
    {
        _testDates[patientId] = maxModifiedDate;
    }

    /// <summary>
    /// Returns the live dictionary, so later adds show through this read-only view.
    /// </summary>
    public IReadOnlyDictionary<Guid, DateTime> GetPatientData()
    {
        return _patientDates;
    }

    public IReadOnlyDictionary<Guid, DateTime> GetTestData()
    {
        return _testDates;
    }
}
