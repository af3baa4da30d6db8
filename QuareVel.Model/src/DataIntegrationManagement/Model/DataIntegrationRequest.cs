/*
 * Observable header of an incoming integration request. It records sender, unit, transmission id,
 * integration type and signature, package count, checksum, site and processing outcome. It also
 * owns the DataIntegrationPackages collection and links to a Site, a ConnectionInformation and
 * DataExchangeTransmissions. Notifying setters raise PropertyChanging before the store and
 * PropertyChanged after. The review and connection id auto-properties raise neither event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.SiteAndFacilityManagement.Model;

namespace QuareVel.DataIntegrationManagement.Model
{
    public class DataIntegrationRequest : ObservableEntity, INotifyPropertyChanging
    {
        private Guid _dataIntegrationRequestId;
        private string _senderId;
        private string _unitIdentifier;
        private string _transmissionId;
        private Guid? _integrationType;
        private Guid? _integrationSignature;
        private int? _totalPackages;
        private RequestConsistency? _consistencyState;
        private RequestProcessingState? _processingState;
        private string _checkSum;
        private DateTime _created;
        private DateTime _modified;
        private Guid? _siteId;
        private string _siteName;
        private DateTime? _processedTimeStamp;
        private string _processedInformation;
        private ObservableCollection<DataIntegrationPackage> _dataIntegrationPackages;
        /// <summary>
        /// Cache behind NotNullConnectionInformation; created at most once per request and never
        /// persisted through ConnectionInformation.
        /// </summary>
        private ConnectionInformation _notNullConnectionInformation;

        /// <summary>
        /// Obsolete, getter-only pass-through to ProcessedTimeStamp.
        /// </summary>
        [Obsolete]
        public DateTime? ProcessedTimeStampReadOnly => ProcessedTimeStamp;

        public virtual Guid DataIntegrationRequestId
        {
            get { return _dataIntegrationRequestId; }
            set
            {
                OnPropertyChanging();
                _dataIntegrationRequestId = value;
                OnPropertyChanged();
            }
        }

        public virtual string SenderId
        {
            get { return _senderId; }
            set
            {
                OnPropertyChanging();
                _senderId = value;
                OnPropertyChanged();
            }
        }

        public virtual string UnitIdentifier
        {
            get { return _unitIdentifier; }
            set
            {
                OnPropertyChanging();
                _unitIdentifier = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// String id of the transmission; it matches the type of
        /// DataIntegrationException.TransmissionId.
        /// </summary>
        public virtual string TransmissionId
        {
            get { return _transmissionId; }
            set
            {
                OnPropertyChanging();
                _transmissionId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Guid identifying the request kind. It is compared with nothing here, though
        /// DataIntegrationTypes defines guid constants of the same kind.
        /// </summary>
        public virtual Guid? IntegrationType
        {
            get { return _integrationType; }
            set
            {
                OnPropertyChanging();
                _integrationType = value;
                OnPropertyChanged();
            }
        }

        public virtual Guid? IntegrationSignature
        {
            get { return _integrationSignature; }
            set
            {
                OnPropertyChanging();
                _integrationSignature = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Expected package count, stored as given. Nothing here checks it against
        /// DataIntegrationPackages.Count.
        /// </summary>
        public virtual int? TotalPackages
        {
            get { return _totalPackages; }
            set
            {
                OnPropertyChanging();
                _totalPackages = value;
                OnPropertyChanged();
            }
        }

        public virtual string CheckSum
        {
            get { return _checkSum; }
            set
            {
                OnPropertyChanging();
                _checkSum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable, so null means no consistency verdict has been recorded yet.
        /// </summary>
        public virtual RequestConsistency? ConsistencyState
        {
            get { return _consistencyState; }
            set
            {
                OnPropertyChanging();
                _consistencyState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable like ConsistencyState; the two states are set independently.
        /// </summary>
        public virtual RequestProcessingState? ProcessingState
        {
            get { return _processingState; }
            set
            {
                OnPropertyChanging();
                _processingState = value;
                OnPropertyChanged();
            }
        }

        public virtual Guid? SiteId
        {
            get { return _siteId; }
            set
            {
                OnPropertyChanging();
                _siteId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored separately from Site, so it is not refreshed if the linked Site changes.
        /// </summary>
        public virtual string SiteName
        {
            get { return _siteName; }
            set
            {
                OnPropertyChanging();
                _siteName = value;
                OnPropertyChanged();
            }
        }

        public virtual DateTime? ProcessedTimeStamp
        {
            get { return _processedTimeStamp; }
            set
            {
                OnPropertyChanging();
                _processedTimeStamp = value;
                OnPropertyChanged();
            }
        }

        public virtual string ProcessedInformation
        {
            get { return _processedInformation; }
            set
            {
                OnPropertyChanging();
                _processedInformation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Auto-properties without notification; bound views will not see changes to these three.
        /// </summary>
        public virtual Guid? ReviewedUserId { get; set; }
        public virtual DateTime? ReviewedTimeStamp { get; set; }
        /// <summary>
        /// Set independently of the ConnectionInformation navigation property; this class does not
        /// keep them in sync.
        /// </summary>
        public virtual Guid? ConnectionInformationId { get; set; }

        public virtual DateTime Created
        {
            get { return _created; }
            set
            {
                OnPropertyChanging();
                _created = value;
                OnPropertyChanged();
            }
        }

        public virtual DateTime Modified
        {
            get { return _modified; }
            set
            {
                OnPropertyChanging();
                _modified = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replacing the collection raises both events, but adding or removing packages raises only
        /// the collection's own change events.
        /// </summary>
        public virtual ObservableCollection<DataIntegrationPackage> DataIntegrationPackages
        {
            get
            {
                return _dataIntegrationPackages;
            }
            set
            {
                OnPropertyChanging();
                _dataIntegrationPackages = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property; replacing it raises no notification.
        /// </summary>
        public virtual ObservableCollection<DataExchangeTransmission> DataExchangeTransmissions { get; set; }

        public virtual Site Site { get; set; }
        public virtual ConnectionInformation ConnectionInformation { get; set; }

        /// <summary>
        /// Returns the linked ConnectionInformation when set. Otherwise it creates one empty
        /// instance, caches it and returns that same object on later reads. Values written to the
        /// fallback are not stored in ConnectionInformation, and once a real one is linked the
        /// fallback is no longer returned.
        /// </summary>
        public ConnectionInformation NotNullConnectionInformation => 
            ConnectionInformation ?? 
            (_notNullConnectionInformation ??= new ConnectionInformation());


        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// CallerMemberName supplies the calling setter's name, as in DataIntegrationPackage.
        /// </summary>
        [NotifyPropertyChangingInvocator]
        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
    }
}
