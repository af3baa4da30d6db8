/*
 * Imports screeners from a file as User objects keyed by string, given a default password, an
 * optional profile id and a language.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using QuareVel.UserManagement.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;

internal interface IImportHiTrackScreenersService
{
    Dictionary<string, User> ImportScreeners(string fileName, string defaultPassword, Guid? defaultProfileId, string defaultLanguage, Guid messageContainerSourceId, out bool settingsChanged);
}
