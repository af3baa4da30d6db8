/*
 * Stores three byte-array layout blobs as plain settable properties without interpreting their
 * contents.
 */
namespace QuareVel.ANNA.Dto.LayoutConfiguration
{
    public class MessageHubUiLayoutConfiguration
    {
        public byte[] CustomizedFormLayout { get; set; }
        public byte[] CustomizedCategoryGridLayout { get; set; }
        public byte[] CustomizedSelectedCategoryGridLayout { get; set; }
    }
}
