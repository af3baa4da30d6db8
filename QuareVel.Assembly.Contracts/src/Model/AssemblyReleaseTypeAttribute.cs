/*
 * Maps the release type text given to an assembly-level attribute onto SoftwareReleaseType,
 * matching names ordinally and ignoring case, and falling back to Development.
 */
using System;

namespace QuareVel.Assembly.Contracts.Model;

/// <summary>
///     Represents an attribute that defines the release type of an assembly, such as Nightly or Evaluation.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public class AssemblyReleaseTypeAttribute(string releaseType) : Attribute
{
	public string         ReleaseType { get; set; } = releaseType;
	public SoftwareReleaseType SoftwareReleaseType
	{
		get
		{
			// Kept for null, empty or unmatched text such as "alpha" or "Release " with a trailing
			// space, because each test needs the whole string to match.
			var result = SoftwareReleaseType.Development;

			// Tested apart from the chain below; "Nightly" fails every later test, so this result
			// is returned unchanged.
			if (string.Compare("Nightly", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = SoftwareReleaseType.Nightly;
			}

			if (string.Compare("Evaluation", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = SoftwareReleaseType.Evaluation;
			}
			else if (string.Compare("Release", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = SoftwareReleaseType.Release;
			}
			else if (string.Compare("Beta", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = SoftwareReleaseType.Beta;
			}
			else if (string.Compare("RC", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = SoftwareReleaseType.RC;
			}

			return result;
		}
	}
}
