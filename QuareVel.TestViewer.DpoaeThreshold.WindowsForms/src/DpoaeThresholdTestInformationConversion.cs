/*
 * Copies a stored DPOAE threshold record into a new device record by reflection, pairing public
 * non-indexed properties by exact name. Enum values and enum arrays carry over by their numeric
 * code. Any other value is set only when the target property's type accepts it, so unmatched or
 * incompatible properties keep the device record's defaults. A null record yields null.
 */
using System;
using System.Linq;
using DeviceDpoaeThresholdTestInformation = QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation;
using DpoaeThresholdTestInformation = QuareVel.AudiologyTestManagement.Model.DpoaeThreshold.DpoaeThresholdTestInformation;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms
{
    /// <summary>
    /// The shared DPOAE viewers (the DP-gram and the I/O functions) draw the device's record of a
    /// test. Both records carry the same flash fields under the same names, and their enums the
    /// same codes, so the device record is filled from the stored one field by field.
    /// </summary>
    public static class DpoaeThresholdTestInformationConversion
    {
        public static DeviceDpoaeThresholdTestInformation ToDeviceTestInformation(this DpoaeThresholdTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return null;
            }

            var deviceTestInformation = new DeviceDpoaeThresholdTestInformation();
            // Readable source properties are collected once, so each target property only searches
            // this list.
            var sourceProperties = typeof(DpoaeThresholdTestInformation).GetProperties().Where(property => property.CanRead && property.GetIndexParameters().Length == 0).ToList();
            foreach (var target in typeof(DeviceDpoaeThresholdTestInformation).GetProperties().Where(property => property.CanWrite && property.GetIndexParameters().Length == 0))
            {
                // A source with no property of that name gives a null value, which the check
                // before SetValue skips.
                var source = sourceProperties.FirstOrDefault(property => property.Name == target.Name);
                var value = source?.GetValue(testInformation);
                // Unwrapping Nullable lets a nullable enum target take the enum branch too.
                var targetType = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                if (value != null && targetType.IsEnum && value.GetType().IsEnum)
                {
                    // The code carries over, not the member name: a source member with code 2
                    // becomes the target member whose code is 2.
                    value = Enum.ToObject(targetType, Convert.ToInt64(value));
                }
                else if (value is Array values && target.PropertyType.IsArray && target.PropertyType.GetElementType().IsEnum && values.GetType().GetElementType().IsEnum)
                {
                    // A new array of the target element type, of the same length, receives each
                    // element's code in turn.
                    var codes = Array.CreateInstance(target.PropertyType.GetElementType(), values.Length);
                    for (int i = 0; i < values.Length; i++)
                    {
                        codes.SetValue(Enum.ToObject(codes.GetType().GetElementType(), Convert.ToInt64(values.GetValue(i))), i);
                    }

                    value = codes;
                }

                // Other values are assigned only when the target type accepts them as they are.
                if (value != null && target.PropertyType.IsInstanceOfType(value))
                {
                    target.SetValue(deviceTestInformation, value);
                }
            }

            return deviceTestInformation;
        }
    }
}
