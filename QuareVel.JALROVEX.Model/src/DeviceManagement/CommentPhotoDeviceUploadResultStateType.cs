/*
 * Upload outcomes for comment photos; Successful at 0 is also the default.
 */
namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    public enum CommentPhotoDeviceUploadResultStateType
    {
        Successful = 0,
        Skipped = 1,
        DeviceFileExistsFailed = 2,
        UploadFailed = 3
    }
}
