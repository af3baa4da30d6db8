using System;

namespace QuareVel.FollowUpManagement.Model
{
    /// <summary>
    /// A follow-up report, associated with audiology test information.
    /// </summary>
    public class FollowUpReportInformation
    {
        public virtual Guid Id { get; set; }
    }
}
