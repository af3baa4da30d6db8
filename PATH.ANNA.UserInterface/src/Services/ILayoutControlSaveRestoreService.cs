/*
 * Saves a layout control's layout to a byte buffer and restores it.
 */
namespace QuareVel.ANNA.UserInterface.Services
{
    public interface ILayoutControlSaveRestoreService
    {
        byte[] SaveLayoutToBuffer();

        void RestoreLayoutFromBuffer(byte[] buffer);
    }
}
