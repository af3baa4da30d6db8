/*
 * Records the outcomes of S4H data exchanges as audit-trail entries, but only when the exchange
 * context carries an audit-trail session. Each tracking method that does work follows the same
 * path: return if there is no session, create one DtoAuditTrailDataEntry with a fresh id, attach
 * name/value fields whose DataEntryId points back to that entry, wrap the entry with the session
 * in a DtoAuditTrailInformation, save it, and throw ApplicationException if the save reports
 * failure. Start, Submit and the two import-tracking methods have empty bodies. The only state is
 * the pair of services set in the constructor, so each call saves on its own and no call order is
 * needed.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using PathAudiologyTestModel = QuareVel.AudiologyTestManagement.Model;
using S4HEntityModel = QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking;

/// <summary>
/// Implements the S4H tracking contract on top of the audit trail; instances keep no per-exchange
/// data between calls.
/// </summary>
internal class TrackDataExchangeByAuditTrailService : ITrackS4HDataExchangeService
{
    /// <summary>
    /// Its Save returns a (success, message) tuple, which every tracking method checks before
    /// returning.
    /// </summary>
    private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;
    private readonly IProvideAudiologyTestNameService _audiologyTestTypeNameService;

    public TrackDataExchangeByAuditTrailService(
        ITypeResolverService typeResolverService, 
        ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
        IUserManagementSystemInformationService userInformationService)
    {
        // Rejects a null save service at construction, so a missing dependency fails here instead
        // of at the first tracked event.
        _auditTrailInformationSaveService = auditTrailInformationSaveService ?? throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
        // Resolved through the type resolver under the given component signature rather than
        // passed in directly.
        _audiologyTestTypeNameService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(QuareVel.Signatures.ComponentTrackingSystemEsp);
    }

    /// <summary>
    /// No setup is needed, because every tracking call writes its own entry immediately.
    /// </summary>
    public void Start(IS4HDataExchangeContext dataExchangeContext){}

    /// <summary>
    /// Nothing is buffered, so there is nothing to flush on submit.
    /// </summary>
    public void Submit(IS4HDataExchangeContext dataExchangeContext){}

    /// <summary>
    /// Writes one "S4H-Export" entry holding the transmission id and a Success result. The context
    /// is dereferenced without a null check, so callers must pass a non-null context.
    /// </summary>
    public void TrackTestExportSuccessfully(IS4HDataExchangeContext dataExchangeContext, LocalExportPatientCandidate localExportPatient, PathAudiologyTestModel.AudiologyTestInformation localTest, S4HEntityModel.eSPTestResults s4HTestRecords, Guid s4HTransmissionId)
    {
        // not audit trail no track
        if(dataExchangeContext.AuditTrailSession is null)
        {
            // Without a session nothing is saved and no error is raised, so callers cannot tell a
            // skipped record from a saved one.
            return;
        }

        // The id is created first so that every field can reference its parent entry through
        // DataEntryId in the same initializer.
        var eSPExportEntryId = Guid.NewGuid();

        // Sequence stays 0 because the saved batch holds this single entry; EntityName tells
        // export, message and config-import records apart.
        var TrackDataEntry = new DtoAuditTrailDataEntry
        {
            Id = eSPExportEntryId,
            SessionId = dataExchangeContext.AuditTrailSession.Id,
            Sequence = 0,
            EntityName = "S4H-Export",
            Operation = AuditTrailOperation.System,
            Fields = new List<AuditTrailEntityField>
            {
                new()
                {
                    // Field values are stored wrapped in double quotes, e.g. the result is saved
                    // as "Success" including the quote characters.
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPExportEntryId,
                    Name = "@TransmissionId",
                    Value = $"\"{s4HTransmissionId}\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPExportEntryId,
                    Name = "@Operation-Result",
                    Value = $"\"Success\""
                }
            }
        };

        // Wraps the entry together with the session it belongs to, which is the unit the save
        // service accepts.
        var auditTrailInformation = new DtoAuditTrailInformation
        {
            Session = dataExchangeContext.AuditTrailSession,
            Entries = new[]{TrackDataEntry}
        };
        // Saving happens synchronously inside the tracking call, so the caller waits for the audit
        // write.
        var (saved, saveMessage) = _auditTrailInformationSaveService.Save(auditTrailInformation);
        if (!saved)
        {
            // A failed save becomes an exception, so the caller's export flow is interrupted
            // rather than continuing without a record.
            throw new ApplicationException($"Audit trail save failed with message: {saveMessage}");
        }
    }

    /// <summary>
    /// Like the success variant, but the result is Failure and a third field carries the failure
    /// description.
    /// </summary>
    public void TrackTestExportFailed(IS4HDataExchangeContext dataExchangeContext, LocalExportPatientCandidate localExportPatient, PathAudiologyTestModel.AudiologyTestInformation localTest, S4HEntityModel.eSPTestResults s4HTestRecords, Guid? s4HTransmissionId, string failureDescription, Guid? additionalTagDataType = null, byte[] additionalTagData = null, Guid? additionalTagDataChecksum = null)
    {
        // not audit trail no track
        if(dataExchangeContext.AuditTrailSession is null)
        {
            return;
        }

        // The entry id is shared by all three fields below.
        var eSPExportEntryId = Guid.NewGuid();

        // The description is placed between quotes as is: a null description yields two quotes
        // only, and quotes inside it are kept unchanged.
        var TrackDataEntry = new DtoAuditTrailDataEntry
        {
            Id = eSPExportEntryId,
            SessionId = dataExchangeContext.AuditTrailSession.Id,
            Sequence = 0,
            EntityName = "S4H-Export",
            Operation = AuditTrailOperation.System,
            Fields = new List<AuditTrailEntityField>
            {
                new()
                {
                    // The transmission id is nullable here; when it is null, interpolation yields
                    // an empty string, so the stored value is just two quotes.
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPExportEntryId,
                    Name = "@TransmissionId",
                    Value = $"\"{s4HTransmissionId}\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPExportEntryId,
                    Name = "@Operation-Result",
                    Value = $"\"Failure\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPExportEntryId,
                    Name = "@Operation-Result-Detail",
                    Value = "\"" + failureDescription + "\""
                }
            }
        };

        var auditTrailInformation = new DtoAuditTrailInformation
        {
            Session = dataExchangeContext.AuditTrailSession,
            Entries = new[]{TrackDataEntry}
        };
        var (saved, saveMessage) = _auditTrailInformationSaveService.Save(auditTrailInformation);
        if (!saved)
        {
            throw new ApplicationException($"Audit trail save failed with message: {saveMessage}");
        }
    }

    /// <summary>
    /// Successful imports produce no audit record.
    /// </summary>
    public void TrackImportSuccessfully<T1, T2>(IS4HDataExchangeContext dataExchangeContext, T1 s4HEntity, T2 localEntity, EspDataExchangeMessageCategory messageCategory) where T1 : class where T2 : class
    {

    }

    /// <summary>
    /// Failed imports produce no audit record either.
    /// </summary>
    public void TrackImportFailed<T1, T2>(IS4HDataExchangeContext dataExchangeContext, T1 s4HEntity, T2 localEntity, EspDataExchangeMessageCategory messageCategory, string failureDescription) where T1 : class where T2 : class
    {

    }

    /// <summary>
    /// Writes one "S4H-Message" entry holding the message category and the message text.
    /// </summary>
    public void TrackMessage(IS4HDataExchangeContext dataExchangeContext, EspDataExchangeMessageCategory messageCategory, string message)
    {
        // not audit trail no track
        if(dataExchangeContext.AuditTrailSession is null)
        {
            return;
        }

        // Separate entry id, referenced by both fields below.
        var eSPMessageEntryId = Guid.NewGuid();
        var TrackDataEntry = new DtoAuditTrailDataEntry
        {
            Id = eSPMessageEntryId,
            SessionId = dataExchangeContext.AuditTrailSession.Id,
            Sequence = 0,
            EntityName = "S4H-Message",
            Operation = AuditTrailOperation.System,
            Fields = new List<AuditTrailEntityField>
            {
                new()
                {
                    // Interpolating the enum stores its member name, or its number if the value
                    // matches no defined member.
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@MessageCategory",
                    Value = $"\"{messageCategory}\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@Message",
                    Value = "\"" + message + "\""
                }
            }
        };

        var auditTrailInformation = new DtoAuditTrailInformation
        {
            Session = dataExchangeContext.AuditTrailSession,
            Entries = new[]{TrackDataEntry}
        };
        var (saved, saveMessage) = _auditTrailInformationSaveService.Save(auditTrailInformation);
        if (!saved)
        {
            throw new ApplicationException($"Audit trail save failed with message: {saveMessage}");
        }
    }

    /// <summary>
    /// Writes one "S4H-Config-Import" success entry; when a response is given, five summary fields
    /// about its content are added.
    /// </summary>
    public void TrackConfigImportSucessfully(IS4HDataExchangeContext dataExchangeContext, EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, S4HEntityModel.espSyncAllResponse s4HResponse)
    {
        // not audit trail no track
        if(dataExchangeContext.AuditTrailSession is null)
        {
            return;
        }

        var eSPMessageEntryId = Guid.NewGuid();
        // Starts with the same two base fields as the export success entry.
        var TrackDataEntry = new DtoAuditTrailDataEntry
        {
            Id = eSPMessageEntryId,
            SessionId = dataExchangeContext.AuditTrailSession.Id,
            Sequence = 0,
            EntityName = "S4H-Config-Import",
            Operation = AuditTrailOperation.System,
            Fields = new List<AuditTrailEntityField>
            {
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@TransmissionId",
                    Value = $"\"{s4HTransmissionId}\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@Operation-Result",
                    Value = $"\"Success\""
                }
            }
        };

        // The pattern match exposes Fields as a List so Add can be used; with a null response only
        // the two base fields are saved.
        if(s4HResponse is not null && TrackDataEntry.Fields is List<AuditTrailEntityField> fieldList)
        {
            // The message time is stored through its default string conversion, placed between
            // quotes.
            fieldList.Add(
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@MessageDateTime",
                    Value = $"\"{s4HResponse.MessageDateTime}\""
                });
            // Only array lengths are recorded, not their contents: three device users give "3",
            // and a null array gives "" because ?. yields null and interpolation prints nothing.
            fieldList.Add(
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@DeviceUsers",
                    Value = $"\"{s4HResponse.DeviceUsers?.Length}\""
                });
            // Same counting rule for risk factors.
            fieldList.Add(
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@RiskFactors",
                    Value = $"\"{s4HResponse.RiskFactors?.Length}\""
                });
            // Same counting rule for screening devices.
            fieldList.Add(
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@ScreeningDevices",
                    Value = $"\"{s4HResponse?.ScreeningDevices?.Length}\""
                });
            // Same counting rule for site facility data.
            fieldList.Add(
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@SiteFacilityData",
                    Value = $"\"{s4HResponse.SiteFacilityData?.Length}\""
                });
        }

        // The entry, with however many fields it now holds, is saved as a single-entry batch.
        var auditTrailInformation = new DtoAuditTrailInformation
        {
            Session = dataExchangeContext.AuditTrailSession,
            Entries = new[]{TrackDataEntry}
        };
        var (saved, saveMessage) = _auditTrailInformationSaveService.Save(auditTrailInformation);
        if (!saved)
        {
            // Save failure surfaces as an exception, just as in the other tracking methods.
            throw new ApplicationException($"Audit trail save failed with message: {saveMessage}");
        }
    }

    /// <summary>
    /// Mirrors TrackTestExportFailed, with the category parameter not written to the entry and the
    /// entity name "S4H-Config-Import".
    /// </summary>
    public void TrackConfigImportFailed(IS4HDataExchangeContext dataExchangeContext, EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, string failureDescription)
    {
        // not audit trail no track
        if(dataExchangeContext.AuditTrailSession is null)
        {
            return;
        }

        // One entry id, shared by the transmission, result and detail fields.
        var eSPMessageEntryId = Guid.NewGuid();
        var TrackDataEntry = new DtoAuditTrailDataEntry
        {
            Id = eSPMessageEntryId,
            SessionId = dataExchangeContext.AuditTrailSession.Id,
            Sequence = 0,
            EntityName = "S4H-Config-Import",
            Operation = AuditTrailOperation.System,
            Fields = new List<AuditTrailEntityField>
            {
                new()
                {
                    // A null transmission id again becomes an empty quoted value.
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@TransmissionId",
                    Value = $"\"{s4HTransmissionId}\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@Operation-Result",
                    Value = $"\"Failure\""
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = eSPMessageEntryId,
                    Name = "@Operation-Result-Detail",
                    Value = "\"" + failureDescription + "\""
                }
            }
        };

        var auditTrailInformation = new DtoAuditTrailInformation
        {
            Session = dataExchangeContext.AuditTrailSession,
            Entries = new[]{TrackDataEntry}
        };
        var (saved, saveMessage) = _auditTrailInformationSaveService.Save(auditTrailInformation);
        // Save failure is raised as an exception, matching the other tracking methods.
        if (!saved)
        {
            throw new ApplicationException($"Audit trail save failed with message: {saveMessage}");
        }
    }
}
