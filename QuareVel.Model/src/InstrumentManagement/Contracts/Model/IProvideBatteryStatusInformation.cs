/*
 * Battery charge as a ushort percentage, with nullable charging and power-connected flags.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideBatteryStatusInformation
    {
        ushort BatteryLoadInPercent { get; set; }
        bool? IsBatteryCharging { get; set; }
        bool? IsPowerConnected { get; set; }
    }
}
