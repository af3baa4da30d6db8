/*
 * Round-trips PresetSetting through JSON text and BSON bytes, using services resolved from the
 * container SerializationContainer builds. The tests fix which properties are written, how dates
 * look in the text, that null values are left out, that a list survives BSON, and how empty and
 * malformed input are handled.
 */
using System.Linq;
using Newtonsoft.Json;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using Xunit;

namespace QuareVel.Serialization.Tests;

public class PresetSetting
{
    public string Name { get; set; }
    public DateTime Created { get; set; }
    public string Comment { get; set; }
    public string Derived { get; private set; } = "derived";
}

public class JsonSerializationTests
{
    private readonly ITypeResolverService _resolver = SerializationContainer.Build();

    [Fact]
    public void JsonTextRoundTripsOnlyFullPublicPropertiesAndLeavesNullsOut()
    {
        var serializer = _resolver.Resolve<IEntitySerializationProviderService<string>>();
        var deserializer = _resolver.Resolve<IProvideJsonDeserializationService<string>>();
        // Comment is left null so the test can check that null properties are not written.
        var setting = new PresetSetting { Name = "ABR 35 dB", Created = new DateTime(2024, 5, 6, 7, 8, 9) };

        var json = serializer.Serialize(setting);
        var result = deserializer.Deserialize<PresetSetting>(json);

        // The match needs a space after the colon and an ISO 8601 date with no time zone, so a
        // change to formatting or date handling breaks it.
        Assert.Contains("\"Created\": \"2024-05-06T07:08:09\"", json);
        Assert.DoesNotContain("Derived", json);
        Assert.DoesNotContain("Comment", json);
        Assert.Equal("ABR 35 dB", result.Name);
        // DateTime equality compares ticks only, so the round trip must keep every second of
        // 07:08:09.
        Assert.Equal(setting.Created, result.Created);
    }

    [Fact]
    public void BsonBytesRoundTrip()
    {
        var serializer = _resolver.Resolve<IProvideJsonSerializationService<byte[]>>();
        var deserializer = _resolver.Resolve<IEntityDeserializationProviderService<byte[]>>();

        // Here Comment is set, so BSON must carry the field that the JSON test leaves null.
        var bytes = serializer.Serialize(new PresetSetting { Name = "DPOAE", Comment = "left ear" });
        var result = deserializer.Deserialize<PresetSetting>(bytes);

        Assert.Equal("DPOAE", result.Name);
        Assert.Equal("left ear", result.Comment);
    }

    [Fact]
    public void BsonBytesOfAListRoundTrip()
    {
        var serializer = _resolver.Resolve<IProvideJsonSerializationService<byte[]>>();
        var deserializer = _resolver.Resolve<IEntityDeserializationProviderService<byte[]>>();

        // BSON's root is a document, so a top-level list is a separate case from a single object.
        var bytes = serializer.Serialize(new List<PresetSetting> { new() { Name = "DPOAE" }, new() { Name = "TEOAE" } });
        var result = deserializer.Deserialize<List<PresetSetting>>(bytes);

        Assert.Equal(new[] { "DPOAE", "TEOAE" }, result.Select(p => p.Name));
    }

    [Fact]
    public void EmptyInputGivesNullAndMalformedInputThrows()
    {
        var json = _resolver.Resolve<IEntityDeserializationProviderService<string>>();
        var bson = _resolver.Resolve<IEntityDeserializationProviderService<byte[]>>();

        // Empty input gives null rather than an exception, both for the empty string and for zero
        // bytes.
        Assert.Null(json.Deserialize<PresetSetting>(""));
        Assert.Null(bson.Deserialize<PresetSetting>(new byte[0]));
        Assert.ThrowsAny<JsonException>(() => json.Deserialize<PresetSetting>("{\"Name\": "));
        // Only the first 20 bytes of the BSON are kept, which cuts the document off after its
        // start; reading it must raise some JsonException subtype.
        var truncated = _resolver.Resolve<IEntitySerializationProviderService<byte[]>>().Serialize(new PresetSetting { Name = "ASSR" }).Take(20).ToArray();
        Assert.ThrowsAny<JsonException>(() => bson.Deserialize<PresetSetting>(truncated));
    }
}
