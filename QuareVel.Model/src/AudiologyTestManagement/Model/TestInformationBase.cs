/*
 * Shared base of the per-kind test detail records. It holds the columns every instrument record
 * carries and tags most of them with a data exchange field number and wire type. Each concrete
 * record adds its own columns and supplies its signatures and test type. Part of ITestInformation
 * is implemented explicitly, so members such as Duration exist only through the interface.
 */
using System;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Base of the detail records of every test kind; the columns here are common to all instrument test records.
    /// </summary>
    public abstract class TestInformationBase : ObservableEntity, ITestInformation
    {
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Like TestName, this has no exchange column attribute, unlike the tagged properties
        /// around it.
        /// </summary>
        public virtual Guid AudiologyTestId { get; set; }

        // A device's test record refers to its patient's record.
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReferenceId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid? PatientId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestTimeStamp, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public virtual DateTime? TestTimeStamp { get; set; }

        public virtual string TestName { get; set; }

        /// <summary>
        /// Ear and result are enums here but are tagged as 8-bit integers for exchange.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestedEar, DataExchangeDataType = DataExchangeDataType.Int8)]
        public virtual DeviceEarCode? Ear { get; set; }

        /// <summary>
        /// The flash record identifier serves as the test type code and is tagged as a 16-bit
        /// unsigned value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual FlashDataRecordIdentifiers TestTypeCode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.CommonTestResult, DataExchangeDataType = DataExchangeDataType.Int8)]
        public virtual AudiologyTestResultDetail? TestResult { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestModuleVersionNumber, DataExchangeDataType = DataExchangeDataType.Int8)]
        public virtual int? Version { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FirmwareVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? FirmwareVersion { get; set; }

        /// <summary>
        /// Tagged as an array of 32-bit integers; the property starts null until it is set.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TransducerTypes, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] TransducerTypeList { get; set; }

        /// <summary>
        /// These are read-only and abstract, so a record's kind comes from its class rather than
        /// from stored data.
        /// </summary>
        public abstract Guid DataExchangeEntitySignature { get; }

        public abstract Guid DetailTestTypeSignature { get; }

        public abstract TestType TestType { get; }

        /// <summary>Both TestType enums hold the same values.</summary>
        Enums.TestType ITestInformation.TestType => (Enums.TestType)TestType;

        /// <summary>These records keep no common duration and no binaural partner.</summary>
        int? ITestInformation.Duration => null;

        Guid? ITestInformation.BinauralTestInformationId => null;
    }
}
