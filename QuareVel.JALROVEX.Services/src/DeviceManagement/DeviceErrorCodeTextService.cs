/*
 * Turns a device error code into user-facing text taken from the localized service resources. The
 * whole mapping is the one switch in Get.
 */
using System;
using QuareVel.Serialization.Contracts;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Resources;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
    /// <summary>
    /// Provides texts for a given <see cref="DeviceErrorCode" /> from a resx file. The resource file is localized
    /// </summary>
    internal class DeviceErrorCodeTextService : IProvideDeviceErrorMessageService
    {
        /// <summary>
        /// Returns null for any code that has no case in the switch.
        /// </summary>
        public string? Get(DeviceErrorCode deviceErrorCode)
        {
            string? value = null;
            switch (deviceErrorCode)
            {
                case DeviceErrorCode.OperationCancelled:
                    value = DeviceServiceResources.Common_OperationCancelledByUser;
                    break;

                case DeviceErrorCode.NoCommunicationLicense:
                    // The only message built from two resource texts, joined by
                    // Environment.NewLine: the missing licence text, then the contact-distributor
                    // text.
                    value = DeviceServiceResources.Device_NoCommunicationLicense + Environment.NewLine + DeviceServiceResources.Common_ContactDistributer;
                    break;

                case DeviceErrorCode.DeviceWaitsForUserLogin:
                    value = DeviceServiceResources.Device_WaitsForUserLogin;
                    break;

                case DeviceErrorCode.DeviceInMeasuringMode:
                    value = DeviceServiceResources.Device_InMeaseringMode;
                    break;

                case DeviceErrorCode.CommunicationError:
                    value = DeviceServiceResources.Device_CommunicationError;
                    break;

                case DeviceErrorCode.FlashDataError:
                    value = DeviceServiceResources.Device_FlashDataError;
                    break;

                case DeviceErrorCode.CommonError:
                    value = DeviceServiceResources.Device_CommonError;
                    break;
            }

            return value;
        }
    }
}
