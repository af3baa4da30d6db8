/*
 * Reads descriptive metadata from a given assembly: its location, title, version, SHA value,
 * expiration date and release type. Each method rejects a null assembly. It then reads the first
 * matching non-inherited custom attribute. If that attribute is missing or empty, the method falls
 * back to a derived value, a fixed default or null. The methods keep no state, so they can be
 * called in any order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QuareVel.Assembly.Contracts.Model;
using QuareVel.Assembly.Contracts.Services;

namespace QuareVel.Assembly.Services;

public class AssemblyInformationService : IProvideAssemblyInformationService
{
  public string GetAssemblyExecutionPath(System.Reflection.Assembly assembly)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    // Location is the full path of the loaded file. It is an empty string for assemblies loaded
    // from a byte array.
    var executionFileLocation = assembly.Location;
    return executionFileLocation;
  }

  public string GetAssemblyTitle(System.Reflection.Assembly assembly)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    /* Step 1 Go over possible titles */
    var titleAttribute =
      assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)
        .Cast<AssemblyTitleAttribute>()
        .FirstOrDefault(aa => !string.IsNullOrEmpty(aa?.Title));

    // The filter above drops only null or empty titles, so a whitespace-only title can still be
    // picked. This check rejects it and falls through to the file name.
    if (!string.IsNullOrWhiteSpace(titleAttribute?.Title))
    {
      return titleAttribute.Title;
    }

    // Example: a title-less assembly at /app/Tools.Core.dll yields "Tools.Core".
    return Path.GetFileNameWithoutExtension(assembly.Location);
  }

  public string GetAssemblyVersion(System.Reflection.Assembly assembly)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    /* Step 1 Go over possible versions */
    var versionAttribute =
      assembly.GetCustomAttributes(typeof(AssemblyVersionAttribute), false)
        .Cast<AssemblyVersionAttribute>()
        .FirstOrDefault(aa => !string.IsNullOrEmpty(aa?.Version));

    // As with the title, this rejects a whitespace-only version that passed the non-empty filter,
    // moving on to the file version.
    if (!string.IsNullOrWhiteSpace(versionAttribute?.Version))
    {
      return versionAttribute.Version;
    }

    /* Step 2 in case no version found by previous step look for an fallback version information */
    var fileVersionAttribute =
      assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)
        .Cast<AssemblyFileVersionAttribute>()
        .FirstOrDefault(aa => !string.IsNullOrEmpty(aa?.Version));

    return fileVersionAttribute?.Version ?? "0.0.0.1";
  }

  public string GetSha(System.Reflection.Assembly assembly)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    var shaAttribute =
      assembly.GetCustomAttributes(typeof(ShaAttribute), false)
        .Cast<ShaAttribute>()
        .FirstOrDefault();

    // Only the first ShaAttribute is examined. A null, empty or whitespace value counts as absent.
    if (!string.IsNullOrWhiteSpace(shaAttribute?.ShaValue))
    {
      return shaAttribute.ShaValue;
    }

    return null;
  }

  public DateTime? GetExpirationDate(System.Reflection.Assembly assembly)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    var expirationDateAttribute =
      assembly.GetCustomAttributes(typeof(AssemblyExpirationDateAttribute), false)
        .Cast<AssemblyExpirationDateAttribute>()
        .FirstOrDefault();

    // Null means either that the attribute is missing or that it carries no date.
    return expirationDateAttribute is { ExpirationDate: not null }
      ? expirationDateAttribute.ExpirationDate
      : null;
  }

  public SoftwareReleaseType GetSoftwareReleaseType(System.Reflection.Assembly assembly)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    var releaseTypeAttribute =
      assembly.GetCustomAttributes(typeof(AssemblyReleaseTypeAttribute), false)
        .Cast<AssemblyReleaseTypeAttribute>()
        .FirstOrDefault();

    // Without the attribute, the enum's zero value is returned.
    return releaseTypeAttribute != null
      ? releaseTypeAttribute.SoftwareReleaseType
      : default(SoftwareReleaseType);
  }
}
