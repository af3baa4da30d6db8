/*
 * Links one follow-up report information record to one audiology test information record, holding
 * the two Guid keys, creation and modification times, and navigation properties to both records.
 * Scalar setters store the value and call OnPropertyChanged only when it differs; the navigation
 * properties are plain auto-properties with no notification and are not kept in step with the
 * keys.
 */
using System;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.FollowUpManagement.Model
{
    /// <summary>
    /// Unlike the change-set classes, this type has no Id property and does not implement
    /// IProvideEntityWithId.
    /// </summary>
    public class FollowUpReportInformationAudiologyTestInformationAssociation: ObservableEntity
    {
        private Guid _followUpReportInformationId;
        private Guid _audiologyTestInformationId;
        private DateTime _created;
        private DateTime _modified;

        public virtual Guid FollowUpReportInformationId
        {
            get => _followUpReportInformationId;
            set
            {
                if (value.Equals(_followUpReportInformationId)) return;
                _followUpReportInformationId = value;
                OnPropertyChanged(nameof(FollowUpReportInformationId));
            }
        }

        public virtual Guid AudiologyTestInformationId
        {
            get => _audiologyTestInformationId;
            set
            {
                if (value.Equals(_audiologyTestInformationId)) return;
                _audiologyTestInformationId = value;
                OnPropertyChanged(nameof(AudiologyTestInformationId));
            }
        }

        public virtual DateTime Created
        {
            get => _created;
            set
            {
                if (value.Equals(_created)) return;
                _created = value;
                OnPropertyChanged(nameof(Created));
            }
        }

        /// <summary>
        /// Modified is a non-nullable DateTime here, so a link that was never modified holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public virtual DateTime Modified
        {
            get => _modified;
            set
            {
                if (value.Equals(_modified)) return;
                _modified = value;
                OnPropertyChanged(nameof(Modified));
            }
        }

        public virtual FollowUpReportInformation FollowUpReportInformation { get; set; }
        public virtual AudiologyTestInformation AudiologyTestInformation { get; set; }

    }
}
