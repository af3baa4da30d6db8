/*
 * Saves a DevExpress LayoutControl's layout as XML into a byte array and reads it back, working
 * only when the service is attached to a LayoutControl.
 */
using System.IO;
using System.Xml;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Mvvm.UI;

namespace QuareVel.ANNA.UserInterface.Services
{
    public class LayoutControlSaveRestoreService : ViewServiceBase, ILayoutControlSaveRestoreService
    {
        public byte[] SaveLayoutToBuffer()
        {
            byte[] bytes = null;

            if (AssociatedObject is LayoutControl layoutControl)
            {
                using var memoryStream = new MemoryStream();

                // The writer is disposed before ToArray so that its buffered XML is flushed into
                // the stream; otherwise the array could hold a truncated document.
                using (var xmlWriter = XmlWriter.Create(memoryStream))
                {
                    layoutControl.WriteToXML(xmlWriter);
                }

                bytes = memoryStream.ToArray();
            }

            return bytes;
        }

        public void RestoreLayoutFromBuffer(byte[] buffer)
        {
            // A null or empty buffer leaves the current layout untouched.
            if (buffer == null || buffer.Length == 0)
            {
                return;
            }

            var layoutControl = AssociatedObject as LayoutControl;

            using var memoryStream = new MemoryStream(buffer);

            var xmlReader = XmlReader.Create(memoryStream);

            if (layoutControl == null)
            {
                return;
            }

            layoutControl.ReadFromXML(xmlReader);
        }
    }
}
