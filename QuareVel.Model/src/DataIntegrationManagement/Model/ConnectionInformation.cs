/*
 * Observable record of one transmitter connection session. It holds endpoint addresses, connect
 * and disconnect times, public keys and cipher suite, details of the transmitter and the client,
 * and counters for data moved in each direction. Every property wraps a private field, and its
 * setter raises the base class's change notification so bound views refresh after each assignment.
 * ConnectionState is stored as a nullable int and also exposed through EConnectionState, a checked
 * enum view. DataIntegrationRequest links to one of these and falls back to an empty instance
 * through NotNullConnectionInformation when none is linked.
 */
using System;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.SiteAndFacilityManagement.Model;

namespace QuareVel.DataIntegrationManagement.Model
{
    public class ConnectionInformation : ObservableEntity
    {
        /// <summary>
        /// Backing fields for the connection itself. Apart from _id, each is nullable or a
        /// reference type, so a fresh instance reads as null rather than as a default number or
        /// date.
        /// </summary>
        private Guid _id;
        private string _remoteAddress;
        private string _localAddress;
        private DateTime? _connectedTimeStamp;
        private DateTime? _disconnectedTimeStamp;
        private byte[] _clientPublicKey;
        private byte[] _serverPublicKey;
        private string _cipherSuite;
        private int? _connectionState;

        /// <summary>
        /// Transmitter-side values; this class stores them as given and does not parse or validate
        /// any of them.
        /// </summary>
        private string _transmitterIdentification;
        private string _transmitterClientProtocol;
        private int? _transmitterSignalStrengthMin;
        private int? _transmitterSignalStrengthMax;
        private string _transmitterSimCardId;
        private string _transmitterFirmwareVersion;
        private int? _transmitterFirmwareBuild;
        private int? _transmitterType;
        private string _transmitterHardware;
        private string _transmitterSpecification;

        /// <summary>
        /// Client-side values, stored independently of the raw client block below.
        /// </summary>
        private Guid? _clientUserId;
        private string _clientName;
        private DateTime? _clientDate;
        private int? _clientType;
        private string _clientSerialNumber;
        private string _clientSoftwareRevision;
        private int? _clientSoftwareBuild;
        private int? _clientFreeMemory;

        /// <summary>
        /// Raw client bytes kept beside the separate client fields. The class never derives one
        /// from the other, so they agree only if whoever fills the record sets both.
        /// </summary>
        private byte[] _clientInformationRaw;

        /// <summary>
        /// Transfer values come in pairs, a property and a matching Size property, for each kind of
        /// item and direction. The two total fields are stored, not summed. XferTotalSentSize
        /// therefore need not equal the sum of the sent sizes unless the writer makes it so.
        /// </summary>
        private int? _xferPatientReceived;
        private int? _xferPatientReceivedSize;

        private int? _xferConfigReceived;
        private int? _xferConfigReceivedSize;

        private int? _xferPatientSent;
        private int? _xferPatientSentSize;

        private int? _xferConfigSent;
        private int? _xferConfigSentSize;

        private int? _xferTransmitterSoftwareSent;
        private int? _xferTransmitterSoftwareSentSize;

        private int? _xferClientSoftwareSent;
        private int? _xferClientSoftwareSentSize;

        private int? _xferTotalSentSize;
        private int? _xferTotalReceivedSize;

        /// <summary>
        /// Nullable here, unlike the non-nullable timestamps of the request and package classes, so
        /// a new instance has no creation time until one is assigned.
        /// </summary>
        private DateTime? _created;
        private DateTime? _modified;

        /// <summary>
        /// This setter, like almost every other one in the class, raises the notification on each
        /// assignment even when the value is unchanged; LocalAddress is the one exception.
        /// </summary>
        public virtual Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public virtual Guid? ClientUserId
        {
            get { return _clientUserId; }
            set
            {
                _clientUserId = value;
                OnPropertyChanged(nameof(ClientUserId));
            }
        }

        public virtual string ClientName
        {
            get { return _clientName; }
            set
            {
                _clientName = value;
                OnPropertyChanged(nameof(ClientName));
            }
        }

        public virtual int? ClientType
        {
            get { return _clientType; }
            set
            {
                _clientType = value;
                OnPropertyChanged(nameof(ClientType));
            }
        }

        public virtual string ClientSerialNumber
        {
            get { return _clientSerialNumber; }
            set
            {
                _clientSerialNumber = value; 
                OnPropertyChanged(nameof(ClientSerialNumber));
            }
        }

        public virtual string ClientSoftwareRevision
        {
            get { return _clientSoftwareRevision; }
            set
            {
                _clientSoftwareRevision = value;
                OnPropertyChanged(nameof(ClientSoftwareRevision));
            }
        }

        public virtual int? ClientSoftwareBuild
        {
            get { return _clientSoftwareBuild; }
            set
            {
                _clientSoftwareBuild = value;
                OnPropertyChanged(nameof(ClientSoftwareBuild));
            }
        }

        public virtual int? ClientFreeMemory
        {
            get { return _clientFreeMemory; }
            set
            {
                _clientFreeMemory = value;
                OnPropertyChanged(nameof(ClientFreeMemory));
            }
        }

        /// <summary>
        /// Each Xfer setter stores the nullable count as given; negative values or null are not
        /// rejected.
        /// </summary>
        public virtual int? XferPatientReceived
        {
            get { return _xferPatientReceived; }
            set
            {
                _xferPatientReceived = value;
                OnPropertyChanged(nameof(XferPatientReceived));
            }
        }

        public virtual int? XferPatientReceivedSize
        {
            get { return _xferPatientReceivedSize; }
            set
            {
                _xferPatientReceivedSize = value;
                OnPropertyChanged(nameof(XferPatientReceivedSize));
            }
        }

        public virtual int? XferConfigReceived
        {
            get { return _xferConfigReceived; }
            set
            {
                _xferConfigReceived = value; 
                OnPropertyChanged(nameof(XferConfigReceived));
            }
        }

        public virtual int? XferConfigReceivedSize
        {
            get { return _xferConfigReceivedSize; }
            set
            {
                _xferConfigReceivedSize = value; 
                OnPropertyChanged(nameof(XferConfigReceivedSize));
            }
        }

        public virtual int? XferPatientSent
        {
            get { return _xferPatientSent; }
            set
            {
                _xferPatientSent = value; 
                OnPropertyChanged(nameof(XferPatientSent));
            }
        }

        public virtual int? XferPatientSentSize
        {
            get { return _xferPatientSentSize; }
            set
            {
                _xferPatientSentSize = value; 
                OnPropertyChanged(nameof(XferPatientSentSize));
            }
        }

        public virtual int? XferConfigSent
        {
            get { return _xferConfigSent; }
            set
            {
                _xferConfigSent = value; 
                OnPropertyChanged(nameof(XferConfigSent));
            }
        }

        public virtual int? XferConfigSentSize
        {
            get { return _xferConfigSentSize; }
            set
            {
                _xferConfigSentSize = value; 
                OnPropertyChanged(nameof(XferConfigSentSize));
            }
        }

        public virtual int? XferTransmitterSoftwareSent
        {
            get { return _xferTransmitterSoftwareSent; }
            set
            {
                _xferTransmitterSoftwareSent = value; 
                OnPropertyChanged(nameof(XferTransmitterSoftwareSent));
            }
        }

        public virtual int? XferTransmitterSoftwareSentSize
        {
            get { return _xferTransmitterSoftwareSentSize; }
            set
            {
                _xferTransmitterSoftwareSentSize = value; 
                OnPropertyChanged(nameof(XferTransmitterSoftwareSentSize));
            }
        }

        public virtual int? XferClientSoftwareSent
        {
            get { return _xferClientSoftwareSent; }
            set
            {
                _xferClientSoftwareSent = value; 
                OnPropertyChanged(nameof(XferClientSoftwareSent));
            }
        }

        public virtual int? XferClientSoftwareSentSize
        {
            get { return _xferClientSoftwareSentSize; }
            set
            {
                _xferClientSoftwareSentSize = value; 
                OnPropertyChanged(nameof(XferClientSoftwareSentSize));
            }
        }

        /// <summary>
        /// Set directly by the writer; it is not recalculated when any of the per-kind Size
        /// properties change.
        /// </summary>
        public virtual int? XferTotalSentSize
        {
            get { return _xferTotalSentSize; }
            set
            {
                _xferTotalSentSize = value; 
                OnPropertyChanged(nameof(XferTotalSentSize));
            }
        }

        public virtual int? XferTotalReceivedSize
        {
            get { return _xferTotalReceivedSize; }
            set
            {
                _xferTotalReceivedSize = value; 
                OnPropertyChanged(nameof(XferTotalReceivedSize));
            }
        }

        public virtual string TransmitterIdentification
        {
            get { return _transmitterIdentification; }
            set
            {
                _transmitterIdentification = value; 
                OnPropertyChanged(nameof(TransmitterIdentification));
            }
        }

        public virtual string TransmitterClientProtocol
        {
            get { return _transmitterClientProtocol; }
            set
            {
                _transmitterClientProtocol = value;
                OnPropertyChanged(nameof(TransmitterClientProtocol));
            }
        }
        /// <summary>
        /// Free-form string; no address format is checked here, and the value is stored even if it
        /// equals the old one.
        /// </summary>
        public virtual string RemoteAddress
        {
            get { return _remoteAddress; }
            set
            {
                _remoteAddress = value;
                OnPropertyChanged(nameof(RemoteAddress));
            }
        }

        public virtual string LocalAddress
        {
            get => _localAddress;
            set
            {
                // String equality compares by value, so assigning the same text again is ignored
                // and raises no notification.
                if (value == _localAddress) return;
                _localAddress = value;
                OnPropertyChanged(nameof(LocalAddress));
            }
        }

        public virtual DateTime? ConnectedTimeStamp
        {
            get { return _connectedTimeStamp; }
            set
            {
                _connectedTimeStamp = value;
                OnPropertyChanged(nameof(ConnectedTimeStamp));
            }
        }

        /// <summary>
        /// Obsolete, non-virtual, getter-only pass-through to ConnectedTimeStamp; it has no setter,
        /// so callers cannot change the timestamp through it.
        /// </summary>
        [Obsolete]
        public DateTime? ConnectedTimeStampReadOnly => ConnectedTimeStamp;

        public virtual DateTime? DisconnectedTimeStamp
        {
            get => _disconnectedTimeStamp; 
            set
            {
                _disconnectedTimeStamp = value;
                OnPropertyChanged(nameof(DisconnectedTimeStamp));
            }
        }

        /// <summary>
        /// Getter-only counterpart of DisconnectedTimeStamp; unlike ConnectedTimeStampReadOnly it
        /// is not marked obsolete.
        /// </summary>
        public DateTime? DisconnectedTimeStampReadOnly => DisconnectedTimeStamp;

        /// <summary>
        /// The setter stores the array reference as given. Changing bytes inside that array later
        /// alters what this property returns without raising any notification; the same holds for
        /// ServerPublicKey and ClientInformationRaw.
        /// </summary>
        public virtual byte[] ClientPublicKey
        {
            get { return _clientPublicKey; }
            set
            {
                _clientPublicKey = value;
                OnPropertyChanged(nameof(ClientPublicKey));
            }
        }

        public virtual byte[] ServerPublicKey
        {
            get { return _serverPublicKey; }
            set
            {
                _serverPublicKey = value;
                OnPropertyChanged(nameof(ServerPublicKey));
            }
        }

        /// <summary>
        /// Stored as plain text; no check against a known list of suites is made here.
        /// </summary>
        public virtual string CipherSuite
        {
            get => _cipherSuite;
            set
            {
                _cipherSuite = value;
                OnPropertyChanged(nameof(CipherSuite));
            }
        }

        /// <summary>
        /// Raises notifications for both ConnectionState and EConnectionState, so views bound to
        /// either the raw number or the enum view refresh together.
        /// </summary>
        public virtual int? ConnectionState
        {
            get => _connectionState;
            set
            {
                _connectionState = value;
                OnPropertyChanged(nameof(ConnectionState));
                OnPropertyChanged(nameof(EConnectionState));
            }
        }

        /// <summary>
        /// Maps the stored number to the enum only when it names a defined member; otherwise the
        /// result is null. For example, if 2 is a member, ConnectionState = 2 reads back as that
        /// member. A number with no member reads as null, while ConnectionState still holds the
        /// number.
        /// </summary>
        public TransmissionConnectionState? EConnectionState
        {
            get
            {
                var value = ConnectionState;
                return value.HasValue ? 
                    Enum.IsDefined(typeof(TransmissionConnectionState), value) 
                        ? (TransmissionConnectionState?) value
                        : null
                    : null;
            }
            // Writes through ConnectionState, so both notifications fire; assigning null clears
            // the stored number.
            set => ConnectionState = (int?) value;
        }



        /// <summary>
        /// Min and max are separate fields, and nothing here checks that min does not exceed max.
        /// </summary>
        public virtual int? TransmitterSignalStrengthMin
        {
            get => _transmitterSignalStrengthMin;
            set
            {
                _transmitterSignalStrengthMin = value;
                OnPropertyChanged(nameof(TransmitterSignalStrengthMin));
            }
        }

        public virtual int? TransmitterSignalStrengthMax
        {
            get => _transmitterSignalStrengthMax;
            set
            {
                _transmitterSignalStrengthMax = value;
                OnPropertyChanged(nameof(TransmitterSignalStrengthMax));
            }
        }

        public virtual string TransmitterSimCardId
        {
            get => _transmitterSimCardId;
            set
            {
                _transmitterSimCardId = value;
                OnPropertyChanged(nameof(TransmitterSimCardId));
            }
        }

        public virtual string TransmitterFirmwareVersion
        {
            get => _transmitterFirmwareVersion;
            set
            {
                _transmitterFirmwareVersion = value;
                OnPropertyChanged(nameof(TransmitterFirmwareVersion));
            }
        }

        /// <summary>
        /// Build number kept apart from the version string; the two are not cross-checked.
        /// </summary>
        public virtual int? TransmitterFirmwareBuild
        {
            get => _transmitterFirmwareBuild;
            set
            {
                _transmitterFirmwareBuild = value;
                OnPropertyChanged(nameof(TransmitterFirmwareBuild));
            }
        }

        /// <summary>
        /// Stored as a raw nullable int with no enum view, unlike ConnectionState.
        /// </summary>
        public virtual int? TransmitterType
        {
            get => _transmitterType;
            set
            {
                _transmitterType = value;
                OnPropertyChanged(nameof(TransmitterType));
            }
        }

        public virtual string TransmitterHardware
        {
            get => _transmitterHardware;
            set
            {
                _transmitterHardware = value;
                OnPropertyChanged(nameof(TransmitterHardware));
            }
        }



        /// <summary>
        /// Not set automatically; stays null until a writer assigns it, and Modified likewise.
        /// </summary>
        public virtual DateTime? Created
        {
            get { return _created; }
            set
            {
                _created = value;
                OnPropertyChanged(nameof(Created));
            }
        }

        public virtual DateTime? Modified
        {
            get { return _modified; }
            set
            {
                _modified = value;
                OnPropertyChanged(nameof(Modified));
            }
        }

        /// <summary>
        /// Date held apart from Created and Modified; no relation between them is enforced.
        /// </summary>
        public virtual DateTime? ClientDate
        {
            get => _clientDate;
            set
            {
                _clientDate = value; 
                OnPropertyChanged(nameof(ClientDate));
            }
        }

        public virtual byte[] ClientInformationRaw
        {
            get => _clientInformationRaw;
            set
            {
                _clientInformationRaw = value;
                OnPropertyChanged(nameof(ClientInformationRaw));
            }
        }

        /// <summary>
        /// Free text stored as given, like the other transmitter strings.
        /// </summary>
        public virtual string TransmitterSpecification
        {
            get => _transmitterSpecification;
            set
            {
                _transmitterSpecification = value; 
                OnPropertyChanged(nameof(TransmitterSpecification));
            }
        }
    }
}
