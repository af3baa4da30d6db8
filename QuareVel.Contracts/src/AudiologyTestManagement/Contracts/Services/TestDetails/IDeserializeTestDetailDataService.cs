using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails
{
    /// <summary>
    /// Defines the test detail data deserializer service
    /// </summary>
    public interface IDeserializeTestDetailDataService
    {
        /// <summary>
        /// Deserializes test result's raw data to test details
        /// </summary>
        /// <param name="testRawData">Test raw data</param>
        /// <param name="testRawDataType">Serializer type</param>
        /// <param name="testRawDataSerializerConfigurationId">Test's serializer configuration identifier</param>
        /// <returns>Deserialized test detail information objects</returns>
        ITestInformation? Deserialize(byte[]? testRawData, int? testRawDataType, Guid? testRawDataSerializerConfigurationId);        
    }
}
