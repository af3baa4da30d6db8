using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
using QuareVel.JALROVEX.Services.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;

/// <summary>
/// Provider service for abr age groups.
/// </summary>
internal class AgeGroupProviderService : IProvideAgeGroupService
{
    private readonly Lazy<System.Resources.ResourceManager> _lazyResourceManager;

    /// <summary>
    /// None maps to a real resource, so it is translated like the other age groups.
    /// </summary>
    private readonly Dictionary<NormAreaPatientType, string> _ageGroups = new()
    {
        { NormAreaPatientType.None, nameof(AsagModelResources.NormAreaFactory_PatientType_None) },
        {
            NormAreaPatientType.NewBorn,
            nameof(AsagModelResources.NormAreaFactory_PatientType_NewBorn)
        },
        {
            NormAreaPatientType.Child2Month,
            nameof(AsagModelResources.NormAreaFactory_PatientType_Child2Month)
        },
        {
            NormAreaPatientType.Child6Month,
            nameof(AsagModelResources.NormAreaFactory_PatientType_Child6Month)
        },
        {
            NormAreaPatientType.Child12Month,
            nameof(AsagModelResources.NormAreaFactory_PatientType_Child12Month)
        },
        {
            NormAreaPatientType.Adult,
            nameof(AsagModelResources.NormAreaFactory_PatientType_Adult)
        },
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="AgeGroupProviderService"/> class.
    /// </summary>
    public AgeGroupProviderService()
    {
        _lazyResourceManager = new(() => AsagModelResources.ResourceManager);
    }

    /// <summary>
    /// Retrieves the available age group options.
    /// </summary>
    /// <param name="cultureInfo"> The culture info to be used. </param>
    /// <returns> A collection of age group options. </returns>
    public IEnumerable<(NormAreaPatientType, string)> GetAgeGroups(CultureInfo cultureInfo)
    {
        // Each pair goes through GetAgeGroupName, so missing keys get the not-applicable text here
        // too.
        return _ageGroups.Select(ag => (ag.Key, GetAgeGroupName(ag.Key, cultureInfo)));
    }

    /// <summary>
    /// Retrieves the name of an age group.
    /// </summary>
    /// <param name="normAreaPatientType"> The age group to retrieve the name of. </param>
    /// <param name="cultureInfo"> The culture info to be used. </param>
    public string GetAgeGroupName(NormAreaPatientType normAreaPatientType, CultureInfo cultureInfo = null)
    {
        if (!_ageGroups.TryGetValue(normAreaPatientType, out var ageGroupResourceName) ||
            string.IsNullOrEmpty(ageGroupResourceName))
        {
            // Unlike the ABR type services, this returns the not-applicable text instead of null.
            return StringResources.Common_NotApplicable;
        }

        return _lazyResourceManager.Value.GetString(ageGroupResourceName, cultureInfo);
    }
}
