namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    /// Defines the data exchange test image raw data provider service
    /// </summary>
    public interface IProvideDataExchangeTestImageRawDataService
    {
        /// <summary>
        /// Obtain the raw bytes of the specified file.
        /// </summary>
        /// <param name="filePath">File path</param>
        byte[] GetRawDataFromFile(string filePath);
    }
}
