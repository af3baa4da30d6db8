/*
 * Records one value-level change inside an EntityChangeSet as a bindable object: the new, existing
 * and resolved values as strings, an operation type, an optional numeric field identifier, an
 * error field name and timestamps. Most setters skip equal values and otherwise store the value
 * and call OnPropertyChanged; the operation type is the exception and notifies on every
 * assignment. The integer operation type is also exposed as the EntityValueChangeType enum through
 * EValueChangeOperationType, which reads and writes the same backing field. The parent is held
 * both as EntityChangeSetId and as the EntityChangeSet reference, and the two are set
 * independently.
 */
using System;
using QuareVel.Infrastructure.DataLayer.Contracts.Services;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.EntityChangeManagement.Model
{
    public class EntityValueChange : ObservableEntity, Infrastructure.DataLayer.Contracts.Services.IProvideEntityWithId
    {
        #region private fields

        private Guid _id;
        private Guid _entityChangeSetId;
        private int _valueChangeOperationType;
        private string _newValue;
        private string _existingValue;
        private string _resolvedValue;
        private DateTime _created;
        private DateTime? _modified;
        private EntityChangeSet _entityChangeSet;
        private int? _fieldIdentifier;
        private string _errorFieldName;

        #endregion

        #region public properties (persisted)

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

        public virtual Guid EntityChangeSetId
        {
            get { return _entityChangeSetId; }
            set
            {
                if (value.Equals(_entityChangeSetId)) return;
                _entityChangeSetId = value;
                OnPropertyChanged(nameof(EntityChangeSetId));
            }
        }

        public virtual int? FieldIdentifier
        {
            get { return _fieldIdentifier; }
            set
            {
                // Nullable.Equals is true when both are null or both hold the same int, so
                // assigning null over null raises nothing.
                if (Nullable.Equals(value, _fieldIdentifier)) return;
                _fieldIdentifier = value;
                OnPropertyChanged(nameof(FieldIdentifier));
            }
        }

        public virtual string ErrorFieldName
        {
            get { return _errorFieldName; }
            set
            {
                // String == compares contents ordinally, so null and an empty string count as
                // different and each switch between them raises a notification.
                if (value == _errorFieldName) return;
                _errorFieldName = value;
                OnPropertyChanged(nameof(ErrorFieldName));
            }
        }

        public virtual int ValueChangeOperationType
        {
            get { return _valueChangeOperationType; }
            set
            {
                // With no equality guard, every assignment, even of the same number, raises both
                // notifications.
                _valueChangeOperationType = value;
                OnPropertyChanged(nameof(ValueChangeOperationType));
                // The enum view has no field of its own, so its notification is raised here to
                // keep bindings on it current.
                OnPropertyChanged(nameof(EValueChangeOperationType));
            }
        }

        public EntityValueChangeType EValueChangeOperationType
        {
            // A plain cast performs no check, so a stored number with no matching
            // EntityValueChangeType member comes back as an unnamed enum value rather than
            // failing.
            get { return (EntityValueChangeType)ValueChangeOperationType; }
            // Routing through ValueChangeOperationType keeps a single backing field and reuses its
            // two notifications.
            set { ValueChangeOperationType = (int)value; }
        }

        /// <summary>
        /// Unlike most properties here, the three value strings and EValueChangeOperationType are
        /// not virtual, so a derived type cannot override them.
        /// </summary>
        public string NewValue
        {
            get { return _newValue; }
            set
            {
                if (value == _newValue) return;
                _newValue = value;
                OnPropertyChanged(nameof(NewValue));
            }
        }

        public string ExistingValue
        {
            get { return _existingValue; }
            set
            {
                if (value == _existingValue) return;
                _existingValue = value;
                OnPropertyChanged(nameof(ExistingValue));
            }
        }

        public string ResolvedValue
        {
            get { return _resolvedValue; }
            set
            {
                if (value == _resolvedValue) return;
                _resolvedValue = value;
                OnPropertyChanged(nameof(ResolvedValue));
            }
        }

        public virtual DateTime Created
        {
            get { return _created; }
            set
            {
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

        public virtual EntityChangeSet EntityChangeSet
        {
            get { return _entityChangeSet; }
            set
            {
                // Equals here defers to the object's own Equals; changing the reference leaves
                // EntityChangeSetId untouched.
                if (Equals(value, _entityChangeSet)) return;
                _entityChangeSet = value;
                OnPropertyChanged(nameof(EntityChangeSet));
            }
        }


        #endregion

    }
}
