/*
 * Three byte-array layout blobs stored as settable properties, with no interpretation here.
 */
namespace QuareVel.ANNA.Dto.LayoutConfiguration
{
    public class PatientListUiLayoutConfiguration
    {
        public byte[] CustomizedFormLayout { get; set; }
        public byte[] CustomizedPatientGridLayout { get; set; }
        public byte[] CustomizedTestGridLayout { get; set; }
    }
}
