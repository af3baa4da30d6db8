/*
 * Describes device-connection audit sessions as list rows, one per inserted Instrument entry, each
 * with a readable sentence naming the device. Filter selects the sessions, and GetViewItems
 * flattens them into items of session, entry and copied field list. A per-row projection then
 * reads the @Name and @Code field values and builds the details text from resource prefix and
 * suffix strings.
 */
namespace QuareVel.ANNA.Modules.AuditTrail.Services.DetailsProviderServices
{
    using QuareVel.ANNA.Modules.AuditTrail.Resources;
    using QuareVel.ANNA.Modules.AuditTrail.Services.Contracts;
    using QuareVel.AuditTrail.Contracts.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class DeviceConnectionAuditTrailDetailsProviderService : IProvideAuditTrailDetailsService
    {
        #region Properties
        /// <summary>
        /// A session qualifies only if its origin is the device-connection signature and every
        /// entry inserts an entity named exactly Instrument, compared case-sensitively. A session
        /// with no entries also passes but yields no rows.
        /// </summary>
        public Func<DtoAuditTrailInformation, bool> Filter =>
                                    dto => dto != null
                                    && dto.Session.Origin == AuditTrailSignatures.SessionOriginDeviceConnection
                                    && dto.Entries.All(e => e.Operation == AuditTrailOperation.Insert && 
                                                            string.Equals(e.EntityName, "Instrument"));
        #endregion

        #region IProvideAuditTrailDetailsService Implementation
        /// <inheritdoc />
        public IEnumerable<Modules.AuditTrail.Models.AuditTrailListViewItemModel> GetViewItems(IEnumerable<DtoAuditTrailInformation> auditTrailData)
        {
            // Each entry is paired with its session and its fields are copied into a list, so one
            // session with two entries produces two rows.
            var items = auditTrailData.Where(Filter)
                                      .SelectMany(dto => dto?.Entries.Select(e => new
                                                                                          {
                                                                                              Session = dto.Session,
                                                                                              Entry = e,
                                                                                              Fields = e.Fields.ToList()
                                                                                          }))
                                      .ToList();

            return items.Select(dto =>
                                {
                                    if (dto == null)
                                        return null;

                                    // Surrounding double quotes are trimmed, so a quoted value
                                    // "Pump 3" reads Pump 3.
                                    var deviceName = dto.Fields.FirstOrDefault(f => string.Equals(f?.Name, "@Name"))?.Value?.Trim('"');
                                    // A value that reads null after trimming becomes the
                                    // unrecognized-device text. Otherwise the name prefix, a space
                                    // and the name are used. A missing @Name field leaves
                                    // deviceName null, which does not equal "null", so the result
                                    // is the prefix followed by a space and nothing else.
                                    deviceName = string.Equals(deviceName, "null")
                                                 ? $"{StringResources.DeviceConnectionAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_UnrecognizedDevice}"
                                                 : $"{StringResources.DeviceConnectionAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_DeviceNamePrefix} {deviceName}";

                                    var deviceCode = dto.Fields.FirstOrDefault(f => string.Equals(f?.Name, "@Code"))?.Value?.Trim('"');
                                    // The code is appended in parentheses, so A1 becomes " (A1)".
                                    // It is dropped when it reads null, and a missing @Code field
                                    // yields " ()".
                                    deviceCode = string.Equals(deviceCode, "null")
                                                 ? $""
                                                 : $" ({deviceCode})";

                                    // The connected suffix follows a space: the name prefix, then
                                    // Pump 3 (A1), then the suffix.
                                    var details = $"{deviceName}{deviceCode} {Resources.StringResources.StringResources_DeviceConnectionAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_DeviceWasConnectedSuffix}";
                                    return new Modules.AuditTrail.Models.AuditTrailListViewItemModel
                                                {
                                                    Session = dto.Session,
                                                    DataEntry = dto.Entry,
                                                    Fields = dto.Fields.Any() ? dto.Fields : null,
                                                    Details = $"{details}"
                                                };
                                })
                        .Where(dto => dto != null);
        }
        #endregion
    }
}
