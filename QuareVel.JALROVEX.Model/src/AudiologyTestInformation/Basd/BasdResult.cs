/*
 * Carries one result as strings only, so values arrive preformatted and nothing here parses or
 * validates them.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd
{
    public class BasdResult
    {
        public string TestMode { get; set; }

        public string Level { get; set; }

        public string Frequency { get; set; }

        public string Result { get; set; }

        public string Trials { get; set; }

        public string Presentation { get; set; }

        public string Reversals { get; set; }
    }
}
