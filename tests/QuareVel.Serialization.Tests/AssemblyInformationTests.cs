/*
 * Assembly attributes on this test assembly set fixed version, release type, expiration date and
 * hash values, and the assembly information service resolved from the shared container must read
 * them back. A second test builds the release-type and expiration-date attributes directly to
 * check how their text is parsed, and a third checks which exceptions the assembly loader throws
 * for unknown and blank names.
 */
using System.IO;
using System.Reflection;
using QuareVel.Assembly.Contracts.Model;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Tests;
using Xunit;

[assembly: AssemblyFileVersion("3.4.5.6")]
[assembly: AssemblyReleaseType("rc")]
[assembly: AssemblyExpirationDate("20250211")]
[assembly: Sha("5f2c9a1")]

namespace QuareVel.Serialization.Tests;

public class AssemblyInformationTests
{
    private readonly ITypeResolverService _resolver = SerializationContainer.Build();

    [Fact]
    public void InformationIsReadFromTheAssemblyAttributes()
    {
        var information = _resolver.Resolve<IProvideAssemblyInformationService>();
        var assembly = typeof(AssemblyInformationTests).Assembly;

        Assert.Equal("QuareVel.Serialization.Tests", information.GetAssemblyTitle(assembly));
        Assert.Equal("3.4.5.6", information.GetAssemblyVersion(assembly));
        Assert.Equal("5f2c9a1", information.GetSha(assembly));
        // The text "20250211" is read as yyyyMMdd, giving 11 February 2025.
        Assert.Equal(new DateTime(2025, 2, 11), information.GetExpirationDate(assembly));
        Assert.Equal(SoftwareReleaseType.RC, information.GetSoftwareReleaseType(assembly));
        // An assembly that carries no release-type attribute is expected to report Development.
        Assert.Equal(SoftwareReleaseType.Development, information.GetSoftwareReleaseType(typeof(Xunit.FactAttribute).Assembly));
    }

    [Fact]
    public void ReleaseTypeAndExpirationDateRules()
    {
        // "NIGHTLY" maps to Nightly, so matching ignores case; unknown text such as "Gamma" falls
        // back to Development rather than throwing.
        Assert.Equal(SoftwareReleaseType.Nightly, new AssemblyReleaseTypeAttribute("NIGHTLY").SoftwareReleaseType);
        Assert.Equal(SoftwareReleaseType.Development, new AssemblyReleaseTypeAttribute("Gamma").SoftwareReleaseType);
        // A dashed date is not accepted, and 30 February is not a real date; both give null
        // instead of an exception.
        Assert.Null(new AssemblyExpirationDateAttribute("2025-02-11").ExpirationDate);
        Assert.Null(new AssemblyExpirationDateAttribute("20250230").ExpirationDate);
    }

    [Fact]
    public void UnknownAssemblyCannotBeLoaded()
    {
        var loader = _resolver.Resolve<IProvideAssemblyLoadingService>();

        Assert.Throws<FileNotFoundException>(() => loader.Load("QuareVel.DoesNotExist"));
        // A blank name counts as missing and throws ArgumentNullException, while a well-formed but
        // unknown name throws FileNotFoundException.
        Assert.Throws<ArgumentNullException>(() => loader.Load(" "));
    }
}
