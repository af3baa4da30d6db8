using QuareVel;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Device.Communication.Contracts.Discovery;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.Extensions;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.InstrumentManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Import
{
    #region using directives

    

    #endregion

    /// <summary>
    /// Implements a service to import instruments
    /// from eSP.
    /// </summary>
    internal class S4HInstrumentImportService : S4HImportBase, IProvideS4HInstrumentImportService
    {
        /// <summary>
        /// Creates a new instance of the <see cref="S4HInstrumentImportService" />.
        /// </summary>
        /// <param name="logFactoryService">The log factory service to use. Must not be <c>null</c>.</param>
        /// <param name="deleteInstrumentService">The service for deleting instruments. Must not be <c>null</c>.</param>
        /// <param name="loadInstrumentListService">The service for loading an instrument list. Must not be <c>null</c>.</param>
        /// <param name="saveInstrumentService">The service for saving an instrument (to be inserted or updated). Must not be <c>null</c>.</param>
        /// <param name="deviceDiscoveryService">The service for discovering the instruments (on the network). Must not be <c>null</c>.</param>
        /// <param name="dateTimeInformationService">The date and time information service to use. Must not be <c>null</c>.</param>
        /// <param name="md5HashService">The Md5 hashing service to use. Must not be <c>null</c>.</param>
        /// <param name="messageInformationProviderServices">An array of message information provider services to be used. Must not be <c>null</c>.</param>
        public S4HInstrumentImportService(
            ILogFactoryService logFactoryService,
            IDeleteInstrumentService deleteInstrumentService,
            ILoadInstrumentListService loadInstrumentListService,
            ISaveInstrumentService saveInstrumentService,
            IProvideDeviceDiscoveryService deviceDiscoveryService,
            IProvideDateTimeInformation dateTimeInformationService,
            IProvideMd5HashComputationService md5HashService,
            IProvideMessageIdInformationService[] messageInformationProviderServices)
            : base(logFactoryService, dateTimeInformationService, md5HashService)
        {
            _deleteInstrumentService = deleteInstrumentService ?? throw new ArgumentNullException(nameof(deleteInstrumentService));
            _loadInstrumentListService = loadInstrumentListService ??
                            throw new ArgumentNullException(nameof(loadInstrumentListService));
            _saveInstrumentService = saveInstrumentService ??
                            throw new ArgumentNullException(nameof(saveInstrumentService));
            _deviceDiscoveryService = deviceDiscoveryService ??
                            throw new ArgumentNullException(nameof(deviceDiscoveryService));

            // Picks the first provider whose category matches the instrument-management category.
            // Null entries in the array are tolerated, but a missing match fails construction. A
            // null array throws from FirstOrDefault.
            _instrumentManagementMessageInformationService = messageInformationProviderServices.FirstOrDefault(
                                                             mp => mp?.MessageCategoryId == QuareVel.InstrumentManagement.Model.InstrumentManagementMessageIds.CategoryId) ?? throw new ArgumentOutOfRangeException(nameof(messageInformationProviderServices));
        }

        /// <summary>
        /// Imports instruments
        /// from eSP.
        /// </summary>
        /// <param name="dataExchangeContext">the current data exchange context structure. Must not be <c>null</c></param>
        /// <param name="receivedS4HConfigurationData">A <see cref="espSyncAllResponse" /> structure describing the
        /// eSP configuration to process.</param>
        /// <param name="homeSiteId">The identifier of the home site assigned to new instruments.</param>
        /// <returns><c>True</c> in case of a successful import, <c>false</c> in case of issues encountered.</returns>
        public bool ImportInstruments(
            IS4HDataExchangeContext dataExchangeContext,
            espSyncAllResponse receivedS4HConfigurationData,
            Guid homeSiteId)
        {
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            try
            {
                (bool loadOk, List<Instrument> currentInstruments) = GetCurrentInstruments(dataExchangeContext);
                if (!loadOk)
                {
                    return false;
                }

                // A missing device list is treated as empty, which means every currently stored
                // instrument will then be deleted as inactive.
                var s4HDevices = receivedS4HConfigurationData.ScreeningDevices ?? Array.Empty<DeviceDetails>();

                (bool importOk, var knownInstruments, var newOrUpdatedInstruments) = ImportRegisteredS4HInstruments(s4HDevices, currentInstruments, homeSiteId, dataExchangeContext);
                if (!importOk)
                {
                    return false;
                }

                // These fallbacks only guard against null sets; the method called above always
                // returns non-null sets.
                knownInstruments ??= new HashSet<Guid>();
                newOrUpdatedInstruments ??= new HashSet<Guid>();

                (bool deleteOk, var inactiveInstruments) = RemoveInactiveInstruments(currentInstruments, knownInstruments, dataExchangeContext);
                if (!deleteOk)
                {
                    return false;
                }

                // Device discovery is reloaded only when something was added or deleted. Renamed
                // instruments are not added to the changed set, so a rename alone never triggers a
                // reload.
                if (newOrUpdatedInstruments.Count == 0 && inactiveInstruments.Count == 0)
                {
                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentNoRegistrationChanges);
                }
                else
                {
                    // Passing null here requests a reload of every device's full information.
                    _deviceDiscoveryService.ForceReloadDeviceFullInformation(null);
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while importing S4H devices.");
                dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentImportFailure, FormatWithException(EspResources.Esp_InstrumentImportFailure, e));
                return false;
            }
        }
        
        /// <summary>
        /// Retrieves the last persisted configuration regarding instruments.
        /// </summary>
        /// <param name="dataExchangeContext">the current data exchange context structure. Must not be <c>null</c></param>
        /// <returns>A success flag and the list of currently persisted instruments.</returns>
        private (bool ok, List<Instrument> currentInstruments) GetCurrentInstruments(IS4HDataExchangeContext dataExchangeContext)
        {
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            var instrumentsResult = _loadInstrumentListService.Load();
            if (!instrumentsResult.IsOperationSuccessful)
            {
                if (instrumentsResult.MessageId.HasValue)
                {
                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentLoadInventoryFailure, _instrumentManagementMessageInformationService.GetMessageTextOrDefault(instrumentsResult.MessageId));
                }
                else
                {
                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentLoadInventoryFailure);
                }

                // Returns an empty list on failure so that callers never receive null. The ok flag
                // must still be checked.
                return (false, new List<Instrument>());
            }

            var instruments = instrumentsResult.Entities
                                               .Select(dto => dto.Instrument)
                                               .ToList();
            // The returned list is mutable; ImportRegisteredS4HInstruments appends newly added
            // instruments to it, and the deletion step then sees them as current.
            return (true, instruments);
        }

        /// <summary>
        /// Imports all defined and enabled instruments from eSP.
        /// </summary>
        /// <param name="registeredS4HDevices">An array of instruments as sent by eSP. Must not be <c>null</c>.</param>
        /// <param name="currentInstruments">The list of current instruments known from the configuration. Must not be <c>null</c> or empty.</param>
        /// <param name="homeSiteId">The identifier of the home site to be used in case no other site was found; must not be equal <see cref="Guid.Empty"/>.</param>
        /// <param name="dataExchangeContext">the current data exchange context structure. Must not be <c>null</c></param>
        /// <returns><c>True</c> in case of a successful import, <c>false</c> in case of issues encountered.</returns>
        private (bool ok, HashSet<Guid> knownInstrumentIds, HashSet<Guid> importedInstrumentIds) ImportRegisteredS4HInstruments(
            DeviceDetails[] registeredS4HDevices,
            List<Instrument> currentInstruments,
            Guid homeSiteId,
            IS4HDataExchangeContext dataExchangeContext)
        {
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            var changedInstrumentIds = new HashSet<Guid>();
            var knownInstrumentIds = new HashSet<Guid>();
            // This set holds every device code already handled in this run, successful or not,
            // except codes whose update failed. A later device with the same code is then skipped
            // as a duplicate.
            var ignoredDeviceCodes = new HashSet<string>();

            try
            {
                // 1. first of all, we're adding or updating any instrument existing of which we
                // are aware instantly
                foreach (var incomingDevice in registeredS4HDevices)
                {
                    if (incomingDevice == null)
                    {
                        continue;
                    }

                    // Codes are trimmed before lookup and hashing, so " X1" and "X1" map to the
                    // same instrument and the same generated id.
                    var s4HDeviceCode = S4HNormalize(incomingDevice.espDeviceCode);
                    if (string.IsNullOrEmpty(s4HDeviceCode))
                    {
                        Logger.Warning($"Skipping instrument with empty device code ('{incomingDevice.DeviceName}', serial '{incomingDevice.SerialNumber}').");
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentSkippedEmptyCode, string.Format(EspResources.Esp_InstrumentSkippedEmptyCode ?? "'{0}' / '{1}'", incomingDevice.DeviceName, incomingDevice.SerialNumber));
                        continue;
                    }

                    if (ignoredDeviceCodes.Contains(s4HDeviceCode))
                    {
                        Logger.Warning($"Skipping instrument with duplicate device code '{s4HDeviceCode}'.)");
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentSkippedDuplicateCode, string.Format(EspResources.Esp_InstrumentSkippedDuplicateCode ?? "{0}", s4HDeviceCode));
                        continue;
                    }

                    bool hasBeenModified = false;

                    // The id comes from the normalized code, so re-importing the same code always
                    // yields the same instrument id.
                    var generatedDeviceId = GenerateGuid(s4HDeviceCode);

                    // need to do a double check which we'll use to distinguish
                    // between updates and inserts; see #7188 for details
                    var existingInstrument = currentInstruments.FirstOrDefault(i => string.CompareOrdinal(i.Code, s4HDeviceCode) == 0);
                    if (existingInstrument == null)
                    {
                        existingInstrument = currentInstruments.FirstOrDefault(i => i.Id == generatedDeviceId);
                    }

                    if (existingInstrument != null)
                    {
                        var existingInstrumentToUpdate = existingInstrument;

                        // Only the name is synchronized for existing instruments. The serial and
                        // site sent by the system are ignored after creation.
                        SetName(existingInstrumentToUpdate, incomingDevice.DeviceName, ref hasBeenModified);

                        if (hasBeenModified)
                        {
                            var updateResult = _saveInstrumentService.UpdateInstrument(existingInstrumentToUpdate);
                            if (!updateResult.IsOperationSuccessful)
                            {
                                dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentImportFailure, _instrumentManagementMessageInformationService.GetMessageTextOrDefault(updateResult.MessageId));
                                // A failed update still keeps the instrument in the known set, so
                                // the deletion step will not remove it. Its code is
                                // not marked as handled, so a later duplicate entry may retry it.
                                knownInstrumentIds.Add(existingInstrumentToUpdate.Id);
                                continue;
                            }
                        }

                        knownInstrumentIds.Add(existingInstrumentToUpdate.Id);

                        ignoredDeviceCodes.Add(s4HDeviceCode);
                        continue;
                    }

                    // the incoming serial is declared as string but should be numeric (Symbol devices),
                    // effectively ignoring leading zeroes. we're going to explicitly parse the serial
                    // string as (unsigned) integer and then simply convert it back to string...
                    var sanitizedSerialNumber = SanitizeNumericalString(incomingDevice.SerialNumber);

                    // Created and Modified share a single timestamp, so both are equal for a new
                    // instrument.
                    var now = DateTimeInformationService.Now;
                    var instrument = new Instrument
                    {
                        Id = generatedDeviceId,
                        Code = s4HDeviceCode,
                        Name = incomingDevice.DeviceName,
                        Serial = sanitizedSerialNumber,
                        SiteId = homeSiteId,
                        Created = now,
                        Modified = now
                    };

                    var addResult = _saveInstrumentService.AddInstrument(instrument);
                    if (!addResult.IsOperationSuccessful)
                    {
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentImportFailure, _instrumentManagementMessageInformationService.GetMessageTextOrDefault(addResult.MessageId));
                        // A failed add is tracked but does not fail the whole import, and the code
                        // is not marked as handled.
                        continue;
                    }

                    // remember the new guys for eventually forcing a re-discovery
                    currentInstruments.Add(instrument);
                    changedInstrumentIds.Add(instrument.Id);
                    dataExchangeContext.TrackingService.TrackImportSuccessfully<DeviceDetails, object>(dataExchangeContext, incomingDevice, null, EspDataExchangeMessageCategory.InstrumentNewDeviceDetected);

                    knownInstrumentIds.Add(instrument.Id);

                    ignoredDeviceCodes.Add(s4HDeviceCode);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while importing instruments.");
                dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentImportFailure, FormatWithException(EspResources.Esp_InstrumentImportFailure, e));
                return (false, knownInstrumentIds, changedInstrumentIds);
            }

            return (true, knownInstrumentIds, changedInstrumentIds);
        }
        /// <summary>
        /// Takes a string which is potentially only made up of digits and transforms it
        /// to drop eventual leading zeroes.
        /// </summary>
        /// <param name="possibleNumberAsText">The possibly numerical-only string. May be <see langword="null"/> or empty.</param>
        /// <returns>A string with eventually leading zeroes removed.</returns>
        /// <remarks>
        /// This is a very Symbol-specific function that takes the serial sent by eSP,
        /// tries to parse it as (unsigned) integer and then converts the number back
        /// to a string. Serial numbers on Symbol devices must be numerical (always 12
        /// digits in length) and eSP sends them in a string field with leading zeroes.
        /// Cardinal's devices (or anything else) might have a different behavior, but 
        /// so far that function seems to work for all devices out there.
        /// </remarks>
        private static string SanitizeNumericalString(string possibleNumberAsText)
        {
            // ulong.TryParse fails for null, empty, signed or over-long input, which is then
            // returned unchanged. For example, "000012345678" becomes "12345678", while "AB12"
            // stays "AB12".
            if (!ulong.TryParse(possibleNumberAsText, out ulong number))
            {
                return possibleNumberAsText; // eat it, just return it
            }

            return Convert.ToString(number);
        }
        
        /// <summary>
        /// Deletes all instruments found inactive in comparison to the list of eSP devices.
        /// </summary>
        /// <param name="currentInstruments">All instruments known of in the in-house DB. Must not be <c>null</c> or empty.</param>
        /// <param name="activeInstruments">IDs of all active instruments from eSP.</param>
        /// <param name="dataExchangeContext">the current data exchange context structure. Must not be <c>null</c></param>
        /// <returns><c>True</c> in case of a successful deletion, <c>false</c> in case of issues encountered.</returns>
        private (bool ok, HashSet<Guid> inactiveInstrumentIds) RemoveInactiveInstruments(List<Instrument> currentInstruments, HashSet<Guid> activeInstruments, IS4HDataExchangeContext dataExchangeContext)
        {
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            var inactiveInstrumentIds = new HashSet<Guid>();

            try
            {
                // This is lazily evaluated and reads currentInstruments while the loop runs, so
                // the list must not be modified during deletion.
                var inactiveInstruments = currentInstruments.Where(i => !activeInstruments.Contains(i.Id));

                foreach (var inactiveInstrument in inactiveInstruments)
                {
                    // Every instrument in the store that was not matched by an incoming device is
                    // deleted, including instruments that were never created by this import.
                    var deleteResult = _deleteInstrumentService.DeleteInstrument(inactiveInstrument.Id);

                    // A null result and an unsuccessful result are handled alike: the deletion is
                    // reported as skipped and the import continues.
                    if (deleteResult?.IsOperationSuccessful == true)
                    {
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentExistingDeactivated, $"{FieldLabelResources.InstrumentField_FriendlyName}: {inactiveInstrument.Name} - {FieldLabelResources.InstrumentField_Serial}: {inactiveInstrument.Serial}");
                        inactiveInstrumentIds.Add(inactiveInstrument.Id);
                        continue;
                    }

                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentDeleteSkipped, $"{FieldLabelResources.InstrumentField_FriendlyName}: {inactiveInstrument.Name} - {FieldLabelResources.InstrumentField_Serial}: {inactiveInstrument.Serial} - {FieldLabelResources.InstrumentField_Code}: {inactiveInstrument.Code}");
                }

                return (true, inactiveInstrumentIds);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while deleting instruments.");
                dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.InstrumentDeleteFailure, FormatWithException(EspResources.Esp_InstrumentDeleteFailure, e));
                return (false, inactiveInstrumentIds);
            }
        }

        
        /// <summary>
        /// Changes the <see cref="Instrument.Name"/> property if, and only if, the new <paramref name="name"/>
        /// is different from the current one in a culture-insensitive, but case-sensitive manner.
        /// </summary>
        /// <param name="instrument">The instrument whose name shall be modified; must not be <see langword="null"/>.</param>
        /// <param name="name">The new name; must not be <see langword="null"/>.</param>
        /// <param name="hasBeenModified">will be set to <see langword="true" /> if the instrument name
        /// is actually changed and left <see langword="false"/> otherwise.</param>
        private static void SetName(
            Instrument instrument,
            string name,
            ref bool hasBeenModified)
        {
            // The comparison is ordinal, so a change of case alone counts as a rename. Comparing a
            // null name with a null name counts as no change.
            if (string.Compare(instrument.Name, name, StringComparison.Ordinal) == 0)
            {
                return;
            }

            instrument.Name = name;
            hasBeenModified = true;
        }

        #region fields

        private readonly IDeleteInstrumentService _deleteInstrumentService;
        private readonly ILoadInstrumentListService _loadInstrumentListService;
        private readonly ISaveInstrumentService _saveInstrumentService;
        private readonly IProvideDeviceDiscoveryService _deviceDiscoveryService;
        private readonly IProvideMessageIdInformationService _instrumentManagementMessageInformationService;

        #endregion
    }
}
