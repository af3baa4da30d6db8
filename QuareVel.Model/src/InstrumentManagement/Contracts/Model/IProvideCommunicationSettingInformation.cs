/*
 * An optional busy heartbeat interval in milliseconds and an encryption switch.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideCommunicationSettingInformation
    {
        int? BusyHeartBeatsInMs { get; set; }
        bool IsEncryptionEnabled { get; set;  }
    }
}
