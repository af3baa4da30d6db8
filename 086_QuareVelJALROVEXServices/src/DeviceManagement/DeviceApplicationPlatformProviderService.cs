using System.Linq;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   /// <summary>
   /// Resolves the platform of a device type number; the first matching group wins.
   /// </summary>
   internal class DeviceApplicationPlatformProviderService : IProvideDeviceApplicationPlatformService
   {
      public ApplicationDevicePlatform? Get(int deviceType)
      {
         // Order matters when a type belongs to several groups; BioLogic and Zalrorio take priority
         // over Path and AccuScreen family.
         if (DeviceTypeGroup.BioLogicDeviceType.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.BioLogic;
         }

         if (DeviceTypeGroup.ZalrorioScreenerDeviceTypes.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.Zalrorio;
         }

         if (deviceType == (int)DeviceType.QuareVelQScreenGeneration1)
         {
            return ApplicationDevicePlatform.QScreen;
         }

         if (DeviceTypeGroup.PathDeviceType.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.Path;
         }

         if (DeviceTypeGroup.AccuScreenFamilyDeviceType.Contains((DeviceType)deviceType))
         {
            return ApplicationDevicePlatform.AccuScreenFamily;
         }

         if (DeviceTypeGroup.JaltatecDeviceType.Contains((DeviceType) deviceType))
         {
            return ApplicationDevicePlatform.Jaltatec;
         }

         // A type in none of the groups has no platform, so callers receive null.
         return null;
      }
   }
}
