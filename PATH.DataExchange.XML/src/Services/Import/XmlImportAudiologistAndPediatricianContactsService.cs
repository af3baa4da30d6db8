/*
 * Imports audiologist and pediatrician contacts from deserialized XML contact records into the
 * contact store. Import first loads the IDs of the audiologist and pediatrician contacts already
 * stored, then walks the records in order. Each record needs a parseable GUID ID that is not
 * already known; it is mapped by local functions for gender, ethnicity, education level and
 * relation type, and saved together with a new address as a DtoContact. Every record that is not
 * saved is logged and reported to the messaging service as skipped, and exceptions are also
 * reported as errors. The returned set holds the existing IDs plus those saved by this call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.ContactManagement.Contracts.Services;
using QuareVel.DataExchange.XML;
using QuareVel.Dto;
using QuareVel.Dto.ContactManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using ContactType = QuareVel.DataExchange.XML.ContactType;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// A service to import audiologist and pediatrician contacts from an XML contact character string through persistence layer.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class XmlImportAudiologistAndPediatricianContactsService : IXmlImportAudiologistAndPediatricianContactsService
    {
        #region Injected services
        private readonly ILogger _logger;
        private readonly IProvideDateTimeInformation _provideDateTimeInformation;
        private readonly ILoadContactService _loadContactService;
        private readonly ISaveDtoContactService _saveDtoContactService;
        #endregion

        #region Constructor
        // ReSharper disable once MemberCanBePrivate.Global
        public XmlImportAudiologistAndPediatricianContactsService(ILogFactoryService logFactoryService, IProvideDateTimeInformation provideDateTimeInformation, ILoadContactService loadContactService, ISaveDtoContactService saveDtoContactService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _provideDateTimeInformation = provideDateTimeInformation ?? throw new ArgumentNullException(nameof(provideDateTimeInformation));
            _loadContactService = loadContactService ?? throw new ArgumentNullException(nameof(loadContactService));
            _saveDtoContactService = saveDtoContactService ?? throw new ArgumentNullException(nameof(saveDtoContactService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// To import audiologist and pediatrician contacts from a provided array of contacts.
        /// </summary>
        /// <param name="importContacts">The <see cref="ContactType"/> contacts to be imported.</param>
        /// <param name="messagingService">The <see cref="IMessagingService"/> used to save non-fatal errors that specific to data exchange and displayed to users via graphical user interface.</param>
        /// <returns>The internal IDs of the imported contacts.</returns>
        public HashSet<Guid> Import(ContactType[] importContacts, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // Both loads pass false as the second argument. Only the Id of each stored entity is
            // kept, and the projection is enumerated when the set below is built.
            var existingAudiologistContacts = _loadContactService.LoadByRelationType(ContactRelationType.Audiologist, false).Entities.Select(nt => nt.Id);
            var existingPediatricianContacts = _loadContactService.LoadByRelationType(ContactRelationType.Pediatrician, false).Entities.Select(nt => nt.Id);

            // These local mappers turn the XML enum values into the model enums. A null input, or
            // a value that matches none of the checks, gives null, so the model field stays unset.
            Ethnicity? MapEthnicityType(EthnicityType? ethnicityType)
            {
                if (ethnicityType != null)
                {
                    // A zero enum value maps to Unknown; any value not listed maps to null.
                    if (ethnicityType == 0) return Ethnicity.Unknown;
                    if (ethnicityType == EthnicityType.Hispanic) return Ethnicity.Hispanic;
                    if (ethnicityType == EthnicityType.NotHispanic) return Ethnicity.NotHispanic;
                }
                return null;
            }

            // This follows the same pattern as ethnicity: zero gives Unknown, and the four named
            // levels map by name.
            EducationLevel? MapEducationLevelType(EducationLevelType? educationLevelType)
            {
                if (educationLevelType != null)
                {
                    if (educationLevelType == 0) return EducationLevel.Unknown;
                    // unlisted values give null.
                    if (educationLevelType == EducationLevelType.SomeDegree) return EducationLevel.SomeDegree;
                    if (educationLevelType == EducationLevelType.BelowHighSchool) return EducationLevel.BelowHighSchool;
                    if (educationLevelType == EducationLevelType.HighSchool) return EducationLevel.HighSchool;
                    if (educationLevelType == EducationLevelType.College) return EducationLevel.College;
                }
                return null;
            }

            // Unlike the other mappers there is no separate null check, because a null value
            // matches no case and falls through to null. It is only called when GenderSpecified is
            // set.
            Gender? MapGender(GenderType? genderType)
            {
                if (genderType == GenderType.Empty) return Gender.Empty;
                if (genderType == GenderType.Female) return Gender.Female;
                if (genderType == GenderType.Male) return Gender.Male;
                if (genderType == GenderType.Indeterminate) return Gender.Indeterminate;
                return null;
            }

            // Physician maps to Pediatrician, and any other contact type gives Unknown; the
            // contact is still saved with that relation.
            ContactRelationType MapContactRelation(ContactTypeType contactTypeRelation)
            {
                if (contactTypeRelation == ContactTypeType.Audiologist)
                {
                    return ContactRelationType.Audiologist;
                }

                if (contactTypeRelation == ContactTypeType.Physician)
                {
                    return ContactRelationType.Pediatrician;
                }

                return ContactRelationType.Unknown;
            }

            // The set starts with the stored IDs so existing contacts are not added again, and IDs
            // are added as contacts are saved, so a record repeated later in the same array is
            // also skipped. For example, with stored IDs {A} and input [A, B, B], A is skipped, B
            // is saved and the second B is skipped, giving {A, B}.
            var newContactStampedIds = new HashSet<Guid>(existingAudiologistContacts.Union(existingPediatricianContacts));

            // A null array throws here, outside the try, after the existing contacts have been
            // loaded.
            foreach (var importContact in importContacts)
            {
                // This stays false unless the save succeeds, so the finally block reports every
                // other outcome as skipped.
                var good = false;
                var contactId = importContact.Id;
                try
                {
                    // Ignore record if it has invalid ID
                    if (!Guid.TryParse(contactId, out var id))
                    {
                        // The continue still runs the finally block, so a record with an invalid
                        // ID is also reported as a skipped contact.
                        _logger.Error($"Skipping contact with invalid internal ID '{contactId}'.");
                        continue;
                    }

                    // Avoid creating the contact if it already exists
                    if (newContactStampedIds.Contains(id)) continue;

                    // Fields are copied as given, with three exceptions. Gender, ethnicity and
                    // education level are mapped only when their Specified flag is set, and
                    // CalculatedDateOfBirth is cut to its date part. Created and Modified keep the
                    // imported values.
                    var contact = new Contact
                    {
                        Id = id,
                        Title = importContact.Title,
                        Forename1 = importContact.Forename1,
                        Forename2 = importContact.Forename2,
                        Surname = importContact.Surname,
                        SocialSecurityNumber = importContact.SocialSecurityNumber,
                        ExternalIdentifier = importContact.IdNumber,
                        BirthLocation = importContact.BirthLocation,
                        Height = importContact.Height,
                        Weight = importContact.Weight,
                        Gender = importContact.GenderSpecified ? MapGender(importContact.Gender) : null,
                        LanguageCode = importContact.LanguageCode,
                        NationalityCode = importContact.NationalityCode,
                        DateOfBirth = importContact.DateOfBirth,
                        CalculatedDateOfBirth = importContact.CalculatedDateOfBirth?.Date,
                        MaidenName = importContact.MaidenName,
                        Ethnicity = importContact.EthnicitySpecified ? MapEthnicityType(importContact.Ethnicity) : null,
                        EducationLevel = importContact.EducationLevelSpecified ? MapEducationLevelType(importContact.EducationLevel) : null,
                        Created = importContact.Created,
                        Modified = importContact.Modified
                    };

                    // The record carries no address ID, so the address gets a new GUID. A single
                    // clock reading is used for both Created and Modified, so the two are equal.
                    var template = _provideDateTimeInformation.Now; 
                    var contactAddress = new ContactAddress
                    {
                        Id = Guid.NewGuid(),
                        Created = template,
                        Modified = template,
                        Address1 = importContact.Address1,
                        Zip = importContact.Zip,
                        City = importContact.City,
                        State = importContact.State,
                        Country = importContact.Country,
                        CellPhone = importContact.CellPhone,
                        Phone = importContact.Phone,
                        Fax = importContact.Fax,
                        Email = importContact.Email
                    };
                    var contactDto = new DtoContact
                    {
                        Contact = contact,
                        ContactAddress = contactAddress
                    };

                    // The relation passed to Add comes from ContactType1, not from the list the
                    // existing IDs were loaded from.
                    var operationResult = _saveDtoContactService.Add(contactDto, MapContactRelation(importContact.ContactType1));
                    if (operationResult.IsOperationSuccessful)
                    {
                        // Only a successful save records the ID and marks the record as imported.
                        newContactStampedIds.Add(id);
                        good = true;
                    }
                    else
                    {
                        // A failed save logs only the result's MessageId; the report shown to
                        // users comes from the finally block.
                        _logger.Error($"Could not save contact '{contactId}'. Error code: {operationResult.MessageId}.");
                    }
                }
                catch (Exception exception)
                {
                    // An exception from mapping or saving is logged with its details, and its
                    // message is shown to users as an error. The loop then continues with the next
                    // record.
                    _logger.Error(exception, $"Failure while importing contact '{contactId}'.");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, exception.Message);
                }

                finally
                {
                    if (!good)
                    {
                        _logger.Warning($"Skipped import of contact {contactId}");
                        // If the resource string is null, the message falls back to the bare
                        // contact ID.
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportContactSkipped, string.Format(XmlResources.Xml_SkippedContact ?? "{0}", contactId));
                    }
                }
            }

            // The result contains the audiologist and pediatrician IDs that already existed as
            // well as the ones saved by this call.
            return newContactStampedIds;
        }
        #endregion
    }
}
