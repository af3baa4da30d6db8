using System.Collections.Generic;

using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Models
{
    /// <summary>
    /// Represents a view model for displaying audit trail information in a list view within the application.
    /// </summary>
    public class AuditTrailListViewItemModel
    {
        /// <summary>
        /// Gets or sets the audit trail session associated with this instance.
        /// </summary>
        public AuditTrailSession Session { get; set; }

        /// <summary>
        /// Gets or sets the data entry associated with the current instance.
        /// </summary>
        public AuditTrailDataEntry DataEntry { get; set; }

        /// <summary>
        /// Gets or sets the collection of entity fields associated with the audit trail.
        /// </summary>
        public IEnumerable<AuditTrailEntityField> Fields { get; set; }

        /// <summary>
        /// Gets or sets additional details associated with the audit trail entry.
        /// </summary>
        public string Details { get; set; }
    }
}
