using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.PatientManagement.Extensions;

/// <summary>
/// Contains extensions for the <see cref="MedicalRecordNumberConfiguration"/> type.
/// </summary>
public static class MedicalRecordNumberConfigurationExtensions
{
    /// <summary>
    /// Gets the associated <see cref="MedicalRecordNumberConfiguration.RegionCode"/> as readable code.
    /// </summary>
    /// <remarks>
    /// The two character code is computed by the following code
    /// <code>
    /// int numeral;
    /// numeral = Math.Max(0, Math.Min(numeral, 675));
    /// string code = new char[] { (char)('A' + numeral / 26), (char)('A' + numeral % 26) } ...
    /// </code>
    /// If no region code is defined, nothing will be returned.
    /// </remarks>
    /// <param name="medicalRecordNumberConfiguration">
    /// The <see cref="MedicalRecordNumberConfiguration"/> from which to deduce the code from the associated region code
    /// </param>
    /// <returns>
    /// A two character code computed from the the original <see cref="MedicalRecordNumberConfiguration.RegionCode"/>,
    /// or null when no such code is defined.
    /// </returns>
    public static string? GetCodeFromRegionCode(this MedicalRecordNumberConfiguration medicalRecordNumberConfiguration)
    {
        // Values below 1 yield null, so a stored 0 (what SetRegionCodeFromCode writes for "AA",
        // empty or unlettered input) reads back as null rather than a code.
        if (medicalRecordNumberConfiguration?.RegionCode == null || medicalRecordNumberConfiguration.RegionCode < 1)
        {
            return default;
        }
        int regionCode = medicalRecordNumberConfiguration.RegionCode.GetValueOrDefault();
        // Clamped to 0..675 so both lookup indexes stay in 0..25; 675 = 26*26-1 is the largest
        // two-letter value. Example: 27 gives indexes 1 and 1.
        int numeral = Math.Max(0, Math.Min(regionCode, 675));
        char[] region = new char[] { PatientManagementConstants.RegionCodeLookUp[numeral / 26], PatientManagementConstants.RegionCodeLookUp[numeral % 26] };
        return new string(region);
    }

    /// <summary>
    /// Set the region code based on the two character string identifying that particular region.
    /// </summary>
    /// <param name="medicalRecordNumberConfiguration">
    /// The <see cref="MedicalRecordNumberConfiguration"/> for which to set the <see cref="MedicalRecordNumberConfiguration.RegionCode"/> property.
    /// </param>
    /// <param name="regionCodeAsString">A string with the region code, e.g. "AB"</param>
    /// <exception cref="ArgumentNullException"><paramref name="medicalRecordNumberConfiguration"/> is null.</exception>
    public static void SetRegionCodeFromCode(this MedicalRecordNumberConfiguration medicalRecordNumberConfiguration, string? regionCodeAsString)
    {
        if (medicalRecordNumberConfiguration == null)
        {
            throw new ArgumentNullException(nameof(medicalRecordNumberConfiguration));
        }

        int regionCodeAsNumber = 0;
        // Missing characters default to 'A', so null, "" and "B" map to 0, 0 and 26.
        char firstLetter = 'A';
        char secondletter = 'A';

        // Upper-casing makes "ab" and "AB" give the same number.
        string? upperCaseString = regionCodeAsString?.ToUpperInvariant();
        if (upperCaseString != null)
        {
            var length = upperCaseString.Length;
            if (length >= 1)
            {
                firstLetter = upperCaseString[0];
            }
            if (length >= 2)
            {
                secondletter = upperCaseString[1];
            }
        }

        // Characters outside A-Z add nothing; a bad first letter contributes 0, as if it were 'A'.
        if ('A' <= firstLetter && firstLetter <= 'Z')
        {
            // First letter is the high digit in base 26: "AB" gives 0*26 + 1 = 1, "BA" gives 26.
            regionCodeAsNumber = (26 * (firstLetter - 'A'));
        }

        if ('A' <= secondletter && secondletter <= 'Z')
        {
            regionCodeAsNumber += (secondletter - 'A');
        }

        medicalRecordNumberConfiguration.RegionCode = regionCodeAsNumber;
    }
}
