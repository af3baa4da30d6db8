/*
 * Wraps a list of per-user, per-test-type results with the date window, day count and creation
 * time they share.
 */
namespace QuareVel.Dto.Statistics
{
    public class DtoUserTestStatistic
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int TotalDays { get; set; }

        public DateTime Created { get; set; }
        public IEnumerable<DtoSingleUserTestStatistic> Statistics { get; set; }
    }
}
