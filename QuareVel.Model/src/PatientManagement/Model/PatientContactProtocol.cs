/*
 * Holds one contact protocol entry for a patient, with its scalar fields, its optional links to a
 * status information, a document and a resubmission, and the related objects themselves. Every
 * setter returns early when the new value equals the stored one, and otherwise stores it and
 * raises OnPropertyChanged with the property's name. EPartner and EType are enum views over the
 * short-backed Partner and Type, so their changes are announced under "Partner" and "Type". Each
 * Id field and its object field are stored apart, and nothing here keeps the two in step.
 */
using QuareVel.DocumentManagement.Model;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.NoteManagement.Model;
using QuareVel.UserManagement.Model;
using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Object that represents Patient contact protocols...
    /// </summary>
    public class PatientContactProtocol : ObservableEntity
    {
        #region Instance Variables...

        private Guid _id;
        private Guid _patientId;
        private short _partner;
        private DateTime _userEnteredDate;
        private string _comment;
        /// <summary>
        /// The three nullable ids are optional links: null means the entry has no related status
        /// information, document or resubmission.
        /// </summary>
        private Guid? _patientStatusInformationId;
        private Guid? _patientDocumentId;
        private Guid? _patientResubmissionId;
        private short _type;
        private DateTime _created;
        private DateTime _modified;
        private Guid _userAccountId;

        /// <summary>
        /// These object fields sit beside the Id fields above. Assigning Patient does not change
        /// PatientId, and the reverse holds too.
        /// </summary>
        private Patient _patient;
        private PatientStatusInformation _patientStatusInformation;
        private PatientDocument _patientDocument;
        private PatientResubmission _patientResubmission;
        private User _user;

        #endregion Instance Variables...

        #region Public Interface...

        public Guid Id
        {
            get { return _id; }
            set
            {
                // Guid.Equals compares by value, so assigning an identical Guid raises no
                // notification.
                if (value.Equals(_id)) return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public Guid PatientId
        {
            get { return _patientId; }
            set
            {
                if (value == _patientId) return;
                _patientId = value;
                OnPropertyChanged("PatientId");
            }
        }

        public short Partner
        {
            get { return _partner; }
            set
            {
                if (value == _partner) return;
                _partner = value;
                OnPropertyChanged("Partner");
            }
        }
        /// <summary>
        /// Any short casts to the enum without error, including numbers no member defines. Setting
        /// this goes through Partner, so listeners see "Partner" changed and never "EPartner".
        /// </summary>
        public ContactRelationType EPartner
        {
            get { return (ContactRelationType)Partner; }
            set { Partner = (short)value; }
        }
        

        public DateTime UserEnteredDate
        {
            get { return _userEnteredDate; }
            set
            {
                // The static Equals boxes both DateTimes and compares them by value. DateTime
                // equality looks at ticks only, so a change of Kind alone with the same ticks
                // raises nothing.
                if (Equals(value, _userEnteredDate)) return;
                _userEnteredDate = value;
                OnPropertyChanged("UserEnteredDate");
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                // Static Equals treats two nulls as equal and compares strings ordinally. Going
                // from null to "" counts as a change and raises a notification.
                if (Equals(value, _comment)) return;
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }

        public Guid? PatientStatusInformationId
        {
            get { return _patientStatusInformationId; }
            set
            {
                // Lifted == on Guid? is true for two nulls and false for null against any Guid, so
                // clearing or first setting the link both notify.
                if (value == _patientStatusInformationId) return;
                _patientStatusInformationId = value;
                OnPropertyChanged("PatientStatusInformationId");
            }
        }

        public Guid? PatientResubmissionId
        {
            get { return _patientResubmissionId; }
            set
            {
                if (value == _patientResubmissionId) return;
                _patientResubmissionId = value;
                OnPropertyChanged("PatientResubmissionId");
            }
        }

        public Guid? PatientDocumentId
        {
            get { return _patientDocumentId; }
            set
            {
                if (value == _patientDocumentId) return;
                _patientDocumentId = value;
                OnPropertyChanged("PatientDocumentId");
            }
        }

        public short Type
        {
            get { return _type; }
            set
            {
                if (value == _type) return;
                _type = value;
                OnPropertyChanged("Type");
            }
        }
        /// <summary>
        /// As with EPartner, this cast accepts any short, and setting it raises "Type" through the
        /// Type setter.
        /// </summary>
        public ContactProtocolType EType
        {
            get { return (ContactProtocolType)Type; }
            set { Type = (short) value; }
        }
        

        public DateTime Created
        {
            get { return _created; }
            set
            {
                // Created and Modified are plain settable values, and nothing in this class stamps
                // them when other properties change.
                if (value.Equals(_created)) return;
                _created = value;
                OnPropertyChanged("Created");
            }
        }

        public DateTime Modified
        {
            get { return _modified; }
            set
            {
                if (value.Equals(_modified)) return;
                _modified = value;
                OnPropertyChanged("Modified");
            }
        }

        /// <summary>
        /// UserAccountId and User are separate, like the other id and object pairs.
        /// </summary>
        public Guid UserAccountId
        {
            get { return _userAccountId; }
            set
            {
                if (value.Equals(_userAccountId)) return;
                _userAccountId = value;
                OnPropertyChanged("UserAccountId");
            }
        }

        /// <summary>
        /// Equals here uses Patient's own Equals override if it has one, and reference identity
        /// otherwise. The property is virtual, so a derived type can replace this getter and
        /// setter.
        /// </summary>
        public virtual Patient Patient
        {
            get { return _patient; }
            set
            {
                if (Equals(value, _patient)) return;
                _patient = value;
                OnPropertyChanged("Patient");
            }
        }

        public virtual PatientStatusInformation PatientStatusInformation
        {
            get { return _patientStatusInformation; }
            set
            {
                if (Equals(value, _patientStatusInformation)) return;
                _patientStatusInformation = value;
                OnPropertyChanged("PatientStatusInformation");
            }
        }

        public virtual PatientDocument PatientDocument
        {
            get { return _patientDocument; }
            set
            {
                if (Equals(value, _patientDocument)) return;
                _patientDocument = value;
                OnPropertyChanged("PatientDocument");
            }
        }

        public virtual PatientResubmission PatientResubmission
        {
            get { return _patientResubmission; }
            set
            {
                if (Equals(value, _patientResubmission)) return;
                _patientResubmission = value;
                OnPropertyChanged("PatientResubmission");
            }
        }

        public virtual User User
        {
            get { return _user; }
            set
            {
                if (Equals(value, _user)) return;
                _user = value;
                OnPropertyChanged("User");
            }
        }

        #endregion Public Interface...
    }
}
