/*
 * Download outcomes for comment photos; Successful is 0 and also the default.
 */
namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    public enum CommentPhotoDeviceDownloadResultStateType
    {
        Successful = 0,
        EmptyRawData = 1,
        Skipped = 2,
        DownloadFailed = 3
    }
}
