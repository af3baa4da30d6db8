/*
 * Maps device type codes to the resource names of a device picture in three sizes, and loads the
 * picture for a requested size from the DeviceImages resources as a byte array. A type not in the
 * table, a null name, a size value outside the three cases, or a resource that is not a byte array
 * all yield null.
 */
using QuareVel.Device.Contracts.Model;
using QuareVel.Device.Contracts.Services;
using QuareVel.Algo3i;

#nullable enable
namespace QuareVel.Algo3i.Services
{
    using System.Collections.Generic;

    #region Device image provider service implementation
    internal class Algo3IImageProviderService : IProvideDeviceImageService
    {
        /// <summary>
        /// Each entry holds the small, normal and large resource names in Item1, Item2 and Item3.
        /// One device type is registered.
        /// </summary>
        private readonly Dictionary<int /*deviceType*/, System.Tuple<string /*small*/, string /*normal*/, string /*large*/>> _deviceImageDictionary = new()
        {
            // a3i Series
            {
                13926,
                new System.Tuple<string, string, string>("a3i_32x32", "a3i_64x64", "a3i_128x128")
            }
        };

        public byte[]? Get(int deviceType, DeviceImageSize deviceImageSize, uint? deviceSerial)
        {
            byte[]? deviceImage = null;

            if (_deviceImageDictionary.TryGetValue(deviceType, out var deviceImageTuple) && deviceImageTuple != null)
            {
                switch (deviceImageSize)
                {
                    case DeviceImageSize.Small:
                        if (deviceImageTuple.Item1 != null)
                            deviceImage = DeviceImages.ResourceManager?.GetObject(deviceImageTuple.Item1) as byte[];
                        break;

                    case DeviceImageSize.Normal:
                        if (deviceImageTuple.Item2 != null)
                            deviceImage = DeviceImages.ResourceManager?.GetObject(deviceImageTuple.Item2) as byte[];
                        break;

                    case DeviceImageSize.Large:
                        if (deviceImageTuple.Item3 != null)
                            deviceImage = DeviceImages.ResourceManager?.GetObject(deviceImageTuple.Item3) as byte[];
                        break;
                }
            }

            return deviceImage;
        }
    }
    #endregion
}
