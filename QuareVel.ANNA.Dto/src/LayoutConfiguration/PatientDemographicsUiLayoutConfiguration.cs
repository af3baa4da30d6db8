/*
 * Keeps three byte-array layout blobs, holding them without parsing or checking their contents.
 */
namespace QuareVel.ANNA.Dto.LayoutConfiguration
{
    public class PatientDemographicsUiLayoutConfiguration
    {
        public byte[] CustomizedFormLayout { get; set; }
        public byte[] CustomizedRiskIndicatorGridLayout { get; set; }
        public byte[] CustomizedCommentGridLayout { get; set; }
    }
}
