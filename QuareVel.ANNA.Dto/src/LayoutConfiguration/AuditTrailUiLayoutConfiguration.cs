/*
 * Holds three byte-array layout blobs as settable properties; nothing here reads, validates or
 * parses them.
 */
namespace QuareVel.ANNA.Dto.LayoutConfiguration
{
    public class AuditTrailUiLayoutConfiguration
    {
        public byte[] CustomizedFormLayout { get; set; }
        public byte[] CustomizedItemGridLayout { get; set; }
        public byte[] CustomizedSelectedItemGridLayout { get; set; }

    }
}
