/*
 * Checks the settings storage and the setting-string builder from the shared Container. A value
 * stored in the root is read from a new lifetime scope, so the storage is shared across scopes.
 * The builder parses semicolon-separated name=value pairs and is resolved as a new instance each
 * time.
 */
using QuareVel.Settings;
using QuareVel.Settings.Contracts.Services;
using Xunit;

namespace QuareVel.CoreServices.Tests;

public class SettingsTests
{
    [Fact]
    public void StoredSettingIsReadByAnotherConsumer()
    {
        using var resolver = Container.Build(DependencyRegistrationSettingsServices.RegisterServices);
        var connectionInformation = new Uri("file:///data/store");

        Assert.True(resolver.Resolve<IProvideSettingsStorage>().TryStore("DataStore_1", connectionInformation));

        var reader = resolver.CreateLifetimeScope("reader").Resolve<IProvideSettingsStorage>();
        Assert.True(reader.TryGet<Uri>("DataStore_1", out var value));
        // The storage hands back the very Uri instance that was stored, not a copy.
        Assert.Same(connectionInformation, value);
        Assert.False(reader.TryGet<Uri>("DataStore_2", out var missing));
        Assert.Null(missing);
        // Reading a stored value as another type throws InvalidCastException rather than returning
        // false.
        Assert.Throws<InvalidCastException>(() => reader.TryGet<string>("DataStore_1", out _));
    }

    [Fact]
    public void SettingStringLoadsChangesAndWritesBack()
    {
        using var resolver = Container.Build(DependencyRegistrationSettingsServices.RegisterServices);
        var builder = resolver.Resolve<IProvideSettingStringBuilderService>();

        builder.Load("Signature=FTDI;PortName=COM3");
        builder["PortName"] = "COM4";

        var reloaded = resolver.Resolve<IProvideSettingStringBuilderService>();
        Assert.NotSame(builder, reloaded);
        reloaded.Load(builder.ToString());
        Assert.Equal("FTDI", reloaded["Signature"]);
        Assert.Equal("COM4", reloaded["PortName"]);
        // A name that was never set reads as null.
        Assert.Null(reloaded["UsbLocationId"]);
    }

    [Fact]
    public void SettingStringKeepsFirstDuplicateAndSkipsBlankNames()
    {
        using var resolver = Container.Build(DependencyRegistrationSettingsServices.RegisterServices);
        var builder = resolver.Resolve<IProvideSettingStringBuilderService>();
        builder["Stale"] = "1";

        // Load replaces earlier contents, including "Stale". Of duplicate names the first one
        // wins, and an empty name or an empty segment is skipped. In "k=x=y" the value stops at
        // the next '=', and a bare name gets an empty value.
        builder.Load("a=1;a=2;=5;;k=x=y;flag");

        Assert.Null(builder["Stale"]);
        Assert.Equal("1", builder["a"]);
        Assert.Equal("x", builder["k"]);
        Assert.Equal(string.Empty, builder["flag"]);
        Assert.Null(builder[""]);
    }
}
