/*
 * Exception raised for integration failures. It carries the id of the affected transmission and a
 * flag that marks checksum failures.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace QuareVel.DataIntegrationManagement.Model
{
    public class DataIntegrationException : ApplicationException
    {

        public string TransmissionId { get; }

        public bool ChecksumError { get; }

        /// <summary>
        /// Leaves the message to the base default and ChecksumError false.
        /// </summary>
        public DataIntegrationException(string transmissionId) : base()
        {
            TransmissionId = transmissionId;
        }

        /// <summary>
        /// The only constructor that can set ChecksumError; the other constructors leave it false.
        /// </summary>
        public DataIntegrationException(string transmissionId, string message, bool checksumError = false) :
            base(message)
        {
            TransmissionId = transmissionId;
            ChecksumError = checksumError;
        }

        public DataIntegrationException(string transmissionId, string message, Exception innerException) :
            base(message, innerException)
        {
            TransmissionId = transmissionId;
        }

        [SecuritySafeCritical]
        protected DataIntegrationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
