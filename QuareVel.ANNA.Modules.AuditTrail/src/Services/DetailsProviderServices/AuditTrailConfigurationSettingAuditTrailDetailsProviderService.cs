/*
 * Turns audit-trail sessions recorded for audit-trail configuration changes into list rows, one
 * row per entry. GetViewItems keeps only the sessions that Filter accepts. It then flattens each
 * kept session into items that hold the session, one entry and a copy of that entry's fields.
 * Finally it wraps each item in a view model whose details text is one fixed resource string.
 */
namespace QuareVel.ANNA.Modules.AuditTrail.Services.DetailsProviderServices
{
    using QuareVel.ANNA.Modules.AuditTrail.Resources;
    using QuareVel.ANNA.Modules.AuditTrail.Services.Contracts;
    using QuareVel.AuditTrail.Contracts.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class AuditTrailConfigurationSettingAuditTrailDetailsProviderService : IProvideAuditTrailDetailsService
    {
        #region Properties
        /// <summary>
        /// A session qualifies only when every entry is an update, as the configuration save writes
        /// it; a session with no entries also passes, because All is true on an empty sequence, and
        /// then yields no rows.
        /// </summary>
        public Func<DtoAuditTrailInformation, bool> Filter =>
                                    dto => dto != null
                                    && dto.Session.Origin == AuditTrailSignatures.SessionChangeAuditTrailConfiguration
                                    && dto.Entries.All(e => e.Operation == AuditTrailOperation.Update);
        #endregion

        #region IProvideAuditTrailDetailsService Implementation
        /// <inheritdoc />
        public IEnumerable<Modules.AuditTrail.Models.AuditTrailListViewItemModel> GetViewItems(IEnumerable<DtoAuditTrailInformation> auditTrailData)
        {
            // SelectMany pairs every entry with its parent session, so a session with three
            // entries becomes three items. ToList runs the query once and copies each entry's
            // fields into a new list.
            var items = auditTrailData.Where(Filter)
                                      .SelectMany(dto => dto?.Entries.Select(e => new {
                                                                                              Session = dto.Session,
                                                                                              Entry = e,
                                                                                              Fields = e.Fields.ToList()
                                                                                          }))
                                      .ToList();

            // An entry with no fields gets null instead of an empty list. The details text is the
            // same for every row, and the returned sequence is deferred, so the view models are
            // rebuilt each time it is enumerated.
            return items.Select(dto => dto == null
                                        ? null
                                        : new Modules.AuditTrail.Models.AuditTrailListViewItemModel
                                            {
                                                Session = dto.Session,
                                                DataEntry = dto.Entry,
                                                Fields = dto.Fields.Any() ? dto.Fields : null,

                                                Details = StringResources.ModuleNavigationAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_UserChangedAuditTrailConfigurationSetting
                                            })
                        .Where(dto => dto != null);
        }
        #endregion
    }
}
