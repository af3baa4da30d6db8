/*
 * Builds the fixed list of Australian race types for a caller's culture. It returns five Guid ids
 * from AustralianRaceTypeSignatures, each named by its string in the AustralianRaceTypeNames
 * resources and marked active. The caller's culture is used only when the culture service resolved
 * for the current application system lists it; a null or unlisted culture falls back to "en".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.PatientManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Model.RaceTypes;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.RaceType;

namespace QuareVel.PatientManagement.Services.RaceType;

internal class AustraliaRaceTypeSeedProviderService : IProvideRaceTypeSeedService
{
    private readonly IProvideApplicationCultureInformationService _applicationCultureInformationService;
    private readonly ResourceManager _raceTypeResourceManagerService;

    /// <summary>
    /// Keys become RaceType.Id and values are resource keys written with nameof, so the compiler
    /// checks each key against a property of AustralianRaceTypeNames.
    /// </summary>
    private readonly Dictionary<Guid, string> _australiaRaceTypes = new()
                                                                    {
                                                                        {AustralianRaceTypeSignatures.Aboriginal, nameof(AustralianRaceTypeNames.Aboriginal)},
                                                                        {AustralianRaceTypeSignatures.TorresStraitIslander, nameof(AustralianRaceTypeNames.TorresStraitIslander)},
                                                                        {AustralianRaceTypeSignatures.AboriginalAndTorresStraitIslander, nameof(AustralianRaceTypeNames.AboriginalAndTorresStraitIslander)},
                                                                        {AustralianRaceTypeSignatures.NeitherAboriginalNorTorresStraitIslander, nameof(AustralianRaceTypeNames.NeitherAboriginalNorTorresStraitIslander)},
                                                                        {AustralianRaceTypeSignatures.NotStated, nameof(AustralianRaceTypeNames.NotStated)},
                                                                    };

    /// <summary>
    /// Fallback culture name used by Get for a null or unlisted culture.
    /// </summary>
    private readonly string _defaultUserLanguageCode = "en";

    public AustraliaRaceTypeSeedProviderService(ITypeResolverService typeResolverService, IApplicationSystemInformationService applicationSystemInformationService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (applicationSystemInformationService == null)
        {
            throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }
        // Built from the resource type, so the base name is that type's full name and the
        // resources are read from its assembly.
        _raceTypeResourceManagerService = new ResourceManager(typeof(AustralianRaceTypeNames));

        // Resolved once from the application system reported at construction, so one culture
        // service decides the supported cultures for the whole life of this instance.
        _applicationCultureInformationService = typeResolverService.Resolve<IProvideApplicationCultureInformationService>(applicationSystemInformationService.Get().ApplicationSystem);
    }

    public IEnumerable<Model.RaceType> Get(CultureInfo cultureInfo)
    {
        var raceList = new List<Model.RaceType>();
        CultureInfo userCulture;
        if (cultureInfo != null)
        {
            // Only an exact equality match counts, not a parent or related culture: with only "en"
            // listed, a request for "en-AU" is not matched and falls back to "en".
            var isSupportedCulture = _applicationCultureInformationService.Get().Any(c => c.Equals(cultureInfo));
            if (isSupportedCulture)
            {
                userCulture = cultureInfo;
            }
            else
            {
                userCulture = new CultureInfo(_defaultUserLanguageCode);
            }
        }
        else
        {
            userCulture = new CultureInfo(_defaultUserLanguageCode);
        }

        foreach (var australiaRaceType in _australiaRaceTypes)
        {
            if (australiaRaceType.Value != null)
            {
                // GetString walks the resource manager's culture fallback for userCulture; if no
                // resource set holds the key, Name is null.
                var raceType = new Model.RaceType()
                               {
                                   Id = australiaRaceType.Key,
                                   IsActive = true,
                                   Name = _raceTypeResourceManagerService.GetString(australiaRaceType.Value, userCulture),
                               };

                raceList.Add(raceType);
            }
        }

        return raceList;
    }
}
