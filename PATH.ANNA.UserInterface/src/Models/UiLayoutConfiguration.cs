/*
 * Carries form and grid layouts as raw byte arrays, which stay null until set.
 */
namespace QuareVel.ANNA.UserInterface.Models
{
    public class UiLayoutConfiguration
    {
        public byte[] CustomizedFormLayout { get; set; }
        public byte[] CustomizedGridLayout { get; set; }
    }
}
