using System.Linq;
using QuareVel.ANNA.Modules.AuditTrail.Models;
using QuareVel.ANNA.Modules.AuditTrail.Resources;
using QuareVel.ANNA.Modules.AuditTrail.Services.Contracts;
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Services.DetailsProviderServices;

using System.Collections.Generic;
using System;

/// <summary>
/// Provides navigation-specific audit trail details.
/// </summary>
internal class ModuleNavigationAuditTrailDetailsProviderService : IProvideAuditTrailDetailsService
{
    private readonly IProvideModuleNameUserInterfaceStringService _moduleNameUserInterfaceStringProviderService;

    /// <summary>
    /// Creates a new instance of <see cref="ModuleNavigationAuditTrailDetailsProviderService"/>.
    /// </summary>
    /// <param name="moduleNameUserInterfaceStringProviderService">Service for module name to user-interface string</param>
    public ModuleNavigationAuditTrailDetailsProviderService(IProvideModuleNameUserInterfaceStringService moduleNameUserInterfaceStringProviderService)
    {
        // The name service is required, and a null one fails at construction instead of at the
        // first conversion.
        _moduleNameUserInterfaceStringProviderService = moduleNameUserInterfaceStringProviderService ?? throw new ArgumentNullException(nameof(moduleNameUserInterfaceStringProviderService));
    }
    
    /// <summary>
    /// Necessary filter criteria for the audit trail information that shall be supported.
    /// In this case we filter for navigation events only.
    /// </summary>
    public Func<DtoAuditTrailInformation, bool> Filter => dto =>
        dto is not null &&
        dto.Session.Origin == AuditTrailSignatures.SessionOriginModuleNavigation;

        

    /// <summary>
    /// Gets the view items which are plain old CLR objects returned by service methods and consumed and displayed by the UI.
    /// Given audit trail information from the audit trail plugin, the method produces list view items to be displayed by the audit trail section UI.
    /// </summary>
    /// <param name="auditTrailData">List of data collected from the audit trail plugin</param>
    /// <returns>List of view items for audit trail section UI</returns>
    public IEnumerable<AuditTrailListViewItemModel> GetViewItems(IEnumerable<DtoAuditTrailInformation> auditTrailData)
    {
        // Convert the dto objects with their entries and values flattened.
        var flattenedListOfSessionAndInformation =
            auditTrailData
                .Where(Filter)
                .SelectMany(dto => dto?.Entries.Select(e => new
                {
                    dto.Session,
                    Entry = e,
                    Fields = e.Fields.ToList()
                }))
                .ToList();

        // Create the view item for usage in the UI.
        var viewItems = flattenedListOfSessionAndInformation.Select(
            dto =>
            {
                if (dto == null) return null;

                // Field names are compared ordinally and case-sensitively, and on duplicate names
                // the first matching field wins.
                string? moduleName = dto.Entry.Fields.FirstOrDefault(f => string.Equals(f.Name, "@ModuleName"))?.Value;
                string? serial = dto.Entry.Fields.FirstOrDefault(f => string.Equals(f.Name, "@Serial"))?.Value;
                // A logged serial "A12" becomes " (<serial label> A12)". The leading space lets it
                // follow the module name directly, and a missing or empty serial adds nothing.
                serial = string.IsNullOrEmpty(serial)
                           ? string.Empty
                           : $" ({StringResources.ModuleNavigationAuditTrailDetailsProviderService_AuditTrailListViewItemModel_ConnectedDevicveDetails_Serial} {serial})";

                // The name service only receives non-empty names, and a null or empty name stays
                // as logged.
                if (!string.IsNullOrEmpty(moduleName))
                {
                    moduleName = _moduleNameUserInterfaceStringProviderService.GetUserInterfaceStringByModuleName(moduleName);
                }

                // Concatenating a null module name yields an empty string, so the text still
                // formats with only the serial part or with nothing.
                string? detail = string.Format(
                    StringResources.ModuleNavigationAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_UserNavigatedToModule
                    , moduleName + (string.IsNullOrEmpty(serial) ? string.Empty : serial));

                var auditTrailDataEntry = dto.Entry;
                // The entry's EntityName becomes the display name, or empty when no module name
                // was logged, so the row shows the resolved name rather than the raw one.
                auditTrailDataEntry.EntityName = moduleName ?? string.Empty;

                // An entry without fields gets null Fields rather than an empty list.
                var item = new AuditTrailListViewItemModel
                {
                    Session = dto.Session,
                    DataEntry = auditTrailDataEntry,
                    Fields = dto.Fields.Any() ? dto.Fields : null,
                    Details = detail
                };
                return item;
            });

        // The Select is not materialized, so the lambda runs again on every enumeration: the
        // module name is resolved anew each time and EntityName is written again.
        return viewItems;
    }


}
