/*
 * Categories for synchronization messages, in bands: 20 to 23 for header download, 100 to 101 for
 * cancellation and communication errors, and 500 to 512 for data download info, start, failure and
 * completion.
 */
namespace QuareVel.Algo3I.Contracts.Model
{
    public enum Algo3IDeviceDataSynchronizationCategory
    {
        HeaderDownloadSuccess = 20,

        HeaderDownloadInfo = 21,

        HeaderDownloadFailed = 22,

        HeaderDownloadFailedDeviceTransmissionNotStarted = 23,

        OperationCancelled = 100,

        DeviceCommunicationError = 101,

        DataDownloadInfo = 500,

        StartDataDownload = 510,

        DatadownloadFailed = 511,

        CompletedDataDownload = 512,
    }
}
