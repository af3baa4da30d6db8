/*
 * Holds one set of changes for an entity as a bindable object: source and target ids (each a
 * required primary and an optional secondary id), a status code, who resolved it and when,
 * creation and modification times, and an optional data exchange transmission key. Each scalar
 * setter compares the new value with its field and only stores it and calls OnPropertyChanged with
 * the property name when they differ, so assigning an equal value raises nothing. The
 * EntityValueChanges collection and the DataExchangeTransmission reference are plain
 * auto-properties that raise no notification and stay null until assigned.
 */
using System;
using System.Collections.ObjectModel;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.Infrastructure.DataLayer.Contracts.Services;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.EntityChangeManagement.Model
{
    /// <summary>
    /// Fields start at their defaults, so a new instance has Guid.Empty for Id and the other
    /// non-nullable ids, Status 0 and Created equal to DateTime.MinValue until the setters are
    /// used.
    /// </summary>
    public class EntityChangeSet : ObservableEntity, Infrastructure.DataLayer.Contracts.Services.IProvideEntityWithId
    {
        private Guid _id;
        private Guid _entitySignature;
        private Guid _sourcePrimaryEntityId;
        private Guid _targetPrimaryId;
        private Guid? _resolvedByUserId;
        private DateTime? _resolvedTimeStamp;
        private DateTime _created;
        private DateTime? _modified;
        private Guid? _targetSecondaryId;
        private Guid? _sourceSecondaryEntityId;
        private short _status;
        private Guid? _dataExchangeTransmissionId;

        public virtual Guid Id
        {
            get { return _id; }
            set
            {
                if (value.Equals(_id)) return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public virtual Guid? DataExchangeTransmissionId
        {
            get { return _dataExchangeTransmissionId; }
            set
            {
                // Equals on two boxed Guid? values counts two nulls as equal, so clearing a key
                // that is already null raises no notification.
                if (Equals(value, _dataExchangeTransmissionId)) return;
                _dataExchangeTransmissionId = value;
                OnPropertyChanged(nameof(DataExchangeTransmissionId));
            }
        }

        public virtual Guid EntitySignature
        {
            get { return _entitySignature; }
            set
            {
                if (value == _entitySignature) return;
                _entitySignature = value;
                OnPropertyChanged(nameof(EntitySignature));
            }
        }

        public virtual Guid SourcePrimaryEntityId
        {
            get { return _sourcePrimaryEntityId; }
            set
            {
                if (value == _sourcePrimaryEntityId) return;
                _sourcePrimaryEntityId = value;
                OnPropertyChanged(nameof(SourcePrimaryEntityId));
            }
        }

        public virtual Guid? SourceSecondaryEntityId
        {
            get { return _sourceSecondaryEntityId; }
            set
            {
                // The lifted == on Guid? is true when both sides are null or both hold the same
                // Guid, which gives the same result as the Equals checks in the other nullable
                // setters.
                if (value == _sourceSecondaryEntityId) return;
                _sourceSecondaryEntityId = value;
                OnPropertyChanged(nameof(SourceSecondaryEntityId));
            }
        }

        public virtual Guid TargetPrimaryId
        {
            get { return _targetPrimaryId; }
            set
            {
                if (value == _targetPrimaryId) return;
                _targetPrimaryId = value;
                OnPropertyChanged(nameof(TargetPrimaryId));
            }
        }

        public virtual Guid? TargetSecondaryId
        {
            get { return _targetSecondaryId; }
            set
            {
                if (Equals(value, _targetSecondaryId)) return;
                _targetSecondaryId = value;
                OnPropertyChanged(nameof(TargetSecondaryId));
            }
        }

        /// <summary>
        /// Kept as a raw short with no range check, so any value from -32768 to 32767 is stored and
        /// announced.
        /// </summary>
        public virtual short Status
        {
            get { return _status; }
            set
            {
                if (value == _status) return;
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public virtual Guid? ResolvedByUserId
        {
            get { return _resolvedByUserId; }
            set
            {
                if (Equals(value, _resolvedByUserId)) return;
                _resolvedByUserId = value;
                OnPropertyChanged(nameof(ResolvedByUserId));
            }
        }

        public virtual DateTime? ResolvedTimeStamp
        {
            get { return _resolvedTimeStamp; }
            set
            {
                // Boxed DateTime values compare by ticks only, so a value with the same ticks but
                // a different DateTimeKind counts as unchanged and the stored Kind stays as it
                // was.
                if (Equals(value, _resolvedTimeStamp)) return;
                _resolvedTimeStamp = value;
                OnPropertyChanged(nameof(ResolvedTimeStamp));
            }
        }

        public virtual DateTime Created
        {
            get { return _created; }
            set
            {
                // Same ticks-only comparison: assigning the same instant with another Kind keeps
                // the old value and raises nothing.
                if (value.Equals(_created)) return;
                _created = value;
                OnPropertyChanged(nameof(Created));
            }
        }

        public virtual DateTime? Modified
        {
            get { return _modified; }
            set
            {
                if (Equals(value, _modified)) return;
                _modified = value;
                OnPropertyChanged(nameof(Modified));
            }
        }

        // navigation properties

        public virtual ObservableCollection<EntityValueChange> EntityValueChanges { get; set; }

        /// <summary>
        /// Setting this reference does not update DataExchangeTransmissionId, and changing the id
        /// does not replace or clear this reference.
        /// </summary>
        public virtual DataExchangeTransmission DataExchangeTransmission { get; set; }
    }
}
