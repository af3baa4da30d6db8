/*
 * Saves a grid control's layout to a byte buffer and restores it.
 */
namespace QuareVel.ANNA.UserInterface.Services
{
    public interface IGridControlSaveRestoreService
    {
        byte[] SaveLayoutToBuffer();

        void RestoreLayoutFromBuffer(byte[] buffer);
    }
}
