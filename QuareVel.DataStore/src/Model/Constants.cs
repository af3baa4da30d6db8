namespace QuareVel.DataStore.Model;

internal class Constants
{
    /// <summary>
    /// The Guids below are container registration keys and the values passed to the storage type
    /// Set. Changing one breaks any code or setting that still uses the old value.
    /// </summary>
    public static readonly string LoggerName = "PATH.DataStore";

    /// <summary>
    /// Data store connection information service type for accessing storing connection information as file in the data folder.
    /// </summary>
    public static readonly Guid DataStoreConnectionInformationStorageTypeConfigurationFile = new("0BBD7EB1-9A7A-42AD-BF33-DC5E525D09B7");

    /// <summary>
    /// Data store connection information service type for accessing registry data store connection providing service. 
    /// </summary>
    public static readonly Guid DataStoreConnectionInformationStorageTypeWindowsRegistry = new("9E48E7BB-D6AD-4930-B1A7-6E9D294081DB");

    /// <summary>
    /// Data store connection information service type for accessing the internal settings storage data store connection providing service. 
    /// </summary>
    public static readonly Guid DataStoreConnectionInformationStorageTypeInternalStorage = new("94AD9924-8932-4CA0-A2FD-6A3BBDDF2847");
}
