/*
 * Imports patients together with their tests in one call. It returns nothing, so outcomes surface
 * only through the messaging service.
 */
using System;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlImportPatientsService
{
    /// <summary>
    /// Each kind of reference gets its own Func&lt;Guid, bool&gt; check, which has the same shape
    /// as HashSet&lt;Guid&gt;.Contains. All nine checks share that type, so passing them in the
    /// wrong order still compiles.
    /// </summary>
    void ImportPatientsAndTests(PatientType[] recordPatients,
                                Func<Guid, bool> isValidRiskId,
                                Func<Guid, bool> isValidPredefinedCommentId,
                                Func<Guid, bool> isValidRaceTypeId,
                                Func<Guid, bool> isValidNurseryTypeId,
                                Func<Guid, bool> isValidBirthSiteId,
                                Func<Guid, bool> isValidBirthFacilityId,
                                Func<Guid, bool> isValidBirthLocationTypeId,
                                Func<Guid, bool> isValidAudiologistId,
                                Func<Guid, bool> isValidPhysicianId,
                                IMessagingService<XmlDataExchangeMessageCategory> messagingService);
}
