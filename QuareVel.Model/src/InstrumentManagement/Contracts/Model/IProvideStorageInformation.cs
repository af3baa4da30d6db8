/*
 * Device storage as total, used and available byte counts in ulong, plus a load percentage as a
 * ushort.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideStorageInformation
    {
        ulong TotalStorageInBytes { get; set; }
        ulong UsedStorageInBytes { get; set; }
        ulong AvailableStorageInBytes { get; set; }
        ushort StorageLoadInPercent { get; set; }
    }
}
