/*
 * Checks the kernel's own JSON extension in a separate container that holds only its default
 * registrations: writing skips Derived, whose setter is private, and Name survives the round trip.
 */
using QuareVel.Infrastructure.IoC.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;
using QuareVel.Kernel.Extensions.JsonSerialization;
using Xunit;

namespace QuareVel.Serialization.Tests;

public class KernelJsonSerializationTests
{
    [Fact]
    public void KernelJsonRoundTripsFullPublicProperties()
    {
        // This container comes from the Infrastructure namespace and takes no arguments, unlike
        // the one the other serialization tests use.
        var typeManagementService = new AutofacTypeManagementService();
        JsonSerializationDependencyRegistrationExtensions.RegisterDefaultExtensions(typeManagementService);
        var resolver = typeManagementService.RegistrationComplete();

        var json = resolver.Resolve<IEntitySerializationProviderService<string>>().Serialize(new PresetSetting { Name = "TEOAE" });
        var result = resolver.Resolve<IEntityDeserializationProviderService<string>>().Deserialize<PresetSetting>(json);

        Assert.DoesNotContain("Derived", json);
        Assert.Equal("TEOAE", result.Name);
    }
}
