namespace QuareVel.ANNA.Dto.SystemMaintenance
{
    /// <summary>
    /// The outcome of packing the local data stores; in the order of SystemMaintenanceMessageCategory (+0, +1, +2).
    /// </summary>
    public enum DataStorePackResult
    {
        Success = 0,
        Failure = 1,
        OperationNotSupported = 2
    }
}
