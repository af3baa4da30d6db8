/*
 * Gathers message identifiers for risk indicator handling; each property builds a fresh Guid from
 * its string on every read.
 */
using System;

namespace QuareVel.RiskIndicatorManagement.Model;

public static class RiskIndicatorManagementMessageIds
{
    /// <summary>
    /// Guid is a value type compared by value, so two reads of the same property are equal even
    /// though each read parses the string again.
    /// </summary>
    public static Guid CategoryId => new Guid("49DE3789-A090-4F50-92D6-0CAD8BCA900C");

    public static Guid DeleteRiskIndicatorFailedRiskIndicatorInUseByPatientId => new Guid("2DD537E9-E240-4F26-94CE-DB126BCCD7C3");

    public static Guid LoadMissingPatientRiskIndicatorLoadFailure => new Guid("3C57EAD7-6CEF-4F36-B544-FF96D0086967");

    public static Guid LoadByRiskIndicatorIdsLoadFailure => new Guid("05B13A60-AAC5-4188-A50D-86CF2C792EAE");

    public static Guid LoadByPatientIdsLoadFailure => new Guid("2758A33B-0807-4FA3-8851-62C589114345");

    public static Guid GeneralDatabaseFailure => new Guid("301BE76F-C3E0-45B1-8EAC-A859DC74C879");

    public static Guid ConcurrencyFailure => new Guid("03EE97AF-919B-4F44-934E-C91356000244");
}
