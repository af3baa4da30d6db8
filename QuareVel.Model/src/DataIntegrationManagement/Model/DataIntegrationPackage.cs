/*
 * Observable record of one package of a DataIntegrationRequest's data: its sequence number,
 * payload bytes and checksum. Each setter raises PropertyChanging before storing and
 * PropertyChanged after. Listeners can therefore read the old value, then the new one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.DataIntegrationManagement.Model
{
    public class DataIntegrationPackage : ObservableEntity, INotifyPropertyChanging
    {
        private Guid _dataIntegrationPackageId;
        private Guid _dataIntegrationRequestId;
        private int? _packageSequenceNumber;
        private byte[] _data;
        private string _checkSum;
        private DateTime _created;
        private DateTime _modified;
        private DataIntegrationRequest _dataIntegrationRequest;

        /// <summary>
        /// Declared here because the base class shown only provides the changed notification; this
        /// adds the before-change event.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, so each setter
        /// calls it with no argument.
        /// </summary>
        [NotifyPropertyChangingInvocator]
        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        public virtual Guid DataIntegrationPackageId
        {
            get { return _dataIntegrationPackageId; }
            set
            {
                OnPropertyChanging();
                _dataIntegrationPackageId = value;
                OnPropertyChanged();
            }
        }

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

        /// <summary>
        /// Nullable, so a package can exist without a position. Nothing here checks it against the
        /// request's TotalPackages or for duplicates.
        /// </summary>
        public virtual int? PackageSequenceNumber
        {
            get { return _packageSequenceNumber; }
            set
            {
                OnPropertyChanging();
                _packageSequenceNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stores the array reference; editing its bytes in place raises neither event.
        /// </summary>
        public virtual byte[] Data
        {
            get { return _data; }
            set
            {
                OnPropertyChanging();
                _data = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored as given; nothing here computes or compares it against Data.
        /// </summary>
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
        /// Set independently of DataIntegrationRequestId; this class does not keep the id and the
        /// navigation reference in sync.
        /// </summary>
        public virtual DataIntegrationRequest DataIntegrationRequest
        {
            get
            {
                return _dataIntegrationRequest;
            }
            set
            {
                OnPropertyChanging();
                _dataIntegrationRequest = value;
                OnPropertyChanged();
            }
        }
    }
}
