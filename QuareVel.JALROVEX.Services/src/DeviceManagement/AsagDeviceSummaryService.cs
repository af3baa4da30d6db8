/*
 * Builds a one-line text summary of an ASAG device from its name, serial, firmware version and
 * current user name, in that order. Fields that are null or whitespace are left out. Before each
 * part that is kept, it appends the text from a prefix service created with an empty string and ",
 * ".
 */
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.Extensions.Contracts.Services;
using System;
using System.Text;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   internal class AsagDeviceSummaryService : IProvideAsagDeviceSummaryService
   {
      private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;

      public AsagDeviceSummaryService(IProvideStringPrefixFactoryService stringPrefixFactoryService)
      {
         _stringPrefixFactoryService = stringPrefixFactoryService ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
      }

      /// <summary>
      /// asagDevice must not be null; its properties are read without a check.
      /// </summary>
      public string Get(AsagDevice asagDevice)
      {
         // A new prefix service is created on every call, so each summary starts from a fresh one.
         var stringPrefixService = _stringPrefixFactoryService.Create(string.Empty, ", ");

         StringBuilder builder = new StringBuilder();

         if (!string.IsNullOrWhiteSpace(asagDevice.Name))
         {
            builder.Append($"{stringPrefixService.Get()}{asagDevice.Name}");
         }

         if (!string.IsNullOrWhiteSpace(asagDevice.Serial))
         {
            // Labels come from resources and are written as label, space, value.
            var serialText = AsagModelResources.DeviceInformation_Serial;
            builder.Append($"{stringPrefixService.Get()}{serialText} {asagDevice.Serial}");
         }

         if (!string.IsNullOrWhiteSpace(asagDevice.FirmwareVersion))
         {
            var firmwareText = AsagModelResources.DeviceInformation_Firmware;
            builder.Append($"{stringPrefixService.Get()}{firmwareText} {asagDevice.FirmwareVersion}");
         }

         if (!string.IsNullOrWhiteSpace(asagDevice.CurrentUserName))
         {
            var userText = AsagModelResources.DeviceInformation_DeviceUserName;
            builder.Append($"{stringPrefixService.Get()}{userText} {asagDevice.CurrentUserName}");
         }

         // Returns an empty string when all four fields are blank.
         return builder.ToString();
      }
   }
}
