/*
 * Maps a raw device type number to its application device platform. Group membership is checked in
 * a fixed order and the first match wins.
 */
using System.Linq;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   internal class DeviceApplicationPlatformProviderService : IProvideDeviceApplicationPlatformService
   {
      public ApplicationDevicePlatform? Get(int deviceType)
      {
         // Order matters when a type belongs to several groups; BioLogic and Zalrorio take priority
         // over Path and AccuScreen family.
         if (DeviceTypeGroup.BioLogicDeviceType.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.AudX_NavPro;
         }

         if (DeviceTypeGroup.ZalrorioScreenerDeviceTypes.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.Algo7i;
         }

         // Checked before the Path and AccuScreen groups, so QScreen maps to its own platform even
         // if it also belongs to either group.
         if (deviceType == (int)DeviceType.QScreen)
         {
            return ApplicationDevicePlatform.QScreen;
         }

         if (DeviceTypeGroup.PathDeviceType.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.Sentiero;
         }

         if (DeviceTypeGroup.AccuScreenFamilyDeviceType.Contains((DeviceType)deviceType))
         {
            return ApplicationDevicePlatform.AccuScreen;
         }

         if (DeviceTypeGroup.JaltatecDeviceType.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.Alpha;
         }

         // Returns null when the type belongs to none of the groups checked.
         return null;
      }
   }
}
