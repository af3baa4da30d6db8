/*
 * Holds a test's raw bytes together with a raw data type code, a serializer identifier and a
 * serializer configuration identifier, each of them nullable.
 */
using System;

namespace QuareVel.AudiologyTestManagement.Contracts.Model
{
    public interface IProvideTestRawData
    {
        byte[] TestRawData { get; set; }
        int? TestRawDataType { get; set; }
        Guid? TestRawDataSerializerId { get; set; }
        Guid? TestRawDataSerializerConfigurationId { get; set; }
    }
}
