/*
 * Saves a DevExpress GridControl's layout into a byte array and restores it from one, through an
 * in-memory stream; the service acts only when it is attached to a GridControl.
 */
using System.IO;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm.UI;

namespace QuareVel.ANNA.UserInterface.Services
{
    public class GridControlSaveRestoreService : ViewServiceBase, IGridControlSaveRestoreService
    {
        public byte[] SaveLayoutToBuffer()
        {
            // Stays null when the service is not attached to a GridControl, so callers must handle
            // a null buffer.
            byte[] bytes = null;

            if (AssociatedObject is GridControl gridControl)
            {
                using var memoryStream = new MemoryStream();

                gridControl.SaveLayoutToStream(memoryStream);

                bytes = memoryStream.ToArray();
            }

            return bytes;
        }

        public void RestoreLayoutFromBuffer(byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0)
            {
                return;
            }

            var gridControl = AssociatedObject as GridControl;

            using var memoryStream = new MemoryStream(buffer);

            if (gridControl == null)
            {
                return;
            }

            gridControl.RestoreLayoutFromStream(memoryStream);
        }
    }
}
