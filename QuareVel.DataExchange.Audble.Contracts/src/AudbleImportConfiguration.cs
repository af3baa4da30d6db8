/*
 * Settable bag of import options, holding identifiers, date format strings, a device list and an
 * optional flag, with no constructor or validation.
 */
using System;

namespace QuareVel.DataExchange.Audble.Contracts.Model
{
    public class AudbleImportConfiguration
    {
        public Guid PathTrackRiskIndicatorId { get; set; }
        /// <summary>
        /// Nullable, so besides true or false it can be left unset as null.
        /// </summary>
        public bool? AssignGivenCaregiverWithContactData { get; set; }
        public string CommentDateFormatString { get; set; }
        public string CommentDateTimeFormatString { get; set; }
        public Guid DataSerializationServiceId { get; set; }
        public Guid DataSerializedConfigurationServiceId { get; set; }
        public string[] SupportedDevices { get; set; }
    }
}
