/*
 * Checks how the culture-aware dictionary picks a value for a culture name. It tries the culture,
 * then its parent cultures, then an optional fallback culture and that culture's parents. An
 * optional predicate can reject a value it finds.
 */
using QuareVel.Culture;
using QuareVel.Culture.Contracts.Services;

namespace QuareVel.Kernel.Tests;

public class CultureTests
{
    /// <summary>
    /// de-AT holds an empty string so that a predicate can be shown rejecting it.
    /// </summary>
    private static readonly IDictionary<string, string> Translations = new Dictionary<string, string>
    {
        ["de"] = "Risiko",
        ["de-AT"] = "",
        ["en"] = "Risk",
        ["fr-FR"] = "Risque",
    };

    private static ICultureAwareDictionaryService Resolve(RecordingLogFactory logFactory = null) =>
        Container.Resolve<ICultureAwareDictionaryService>(DependencyInjectionCulture.RegisterServices, logFactory);

    [Fact]
    public void LookupSwitchesFromTheCultureToItsParent()
    {
        var service = Resolve();

        // de-CH is not in the map, so the lookup moves up to its parent, de.
        Assert.True(service.TryGetValue(Translations, "de-CH", out string value));
        Assert.Equal("Risiko", value);
        Assert.True(service.TryGetValue(Translations, "fr-FR", out value));
        Assert.Equal("Risque", value);
    }

    [Fact]
    public void RejectedValueMovesOnToTheParentCulture()
    {
        var service = Resolve();

        Assert.True(service.TryGetValue(Translations, "de-AT", out string value));
        // Without a predicate, an empty string is an accepted value.
        Assert.Equal("", value);
        Assert.True(service.TryGetValue(Translations, "de-AT", out value, null, v => v.Length > 0));
        Assert.Equal("Risiko", value);
    }

    [Fact]
    public void FallbackCultureIsTriedOnlyWhenTheCultureChainHasNoValue()
    {
        var service = Resolve();

        // The fallback culture walks its own parents too: en-GB has no entry, but en has one.
        Assert.True(service.TryGetValue(Translations, "it-IT", out string value, "en-GB"));
        Assert.Equal("Risk", value);
        Assert.False(service.TryGetValue(Translations, "it-IT", out value, "es"));
        // On failure the out value is the default, which is null for strings.
        Assert.Null(value);
        // Lookups only go up the chain, so fr does not find its child fr-FR.
        Assert.False(service.TryGetValue(Translations, "fr", out value));
    }

    [Fact]
    public void UnknownCultureIsLoggedAndTheFallbackUsed()
    {
        var logFactory = new RecordingLogFactory();
        var service = Resolve(logFactory);

        Assert.True(service.TryGetValue(Translations, "no-such-culture-name", out string value, "en"));
        Assert.Equal("Risk", value);
        // An unknown culture name logs exactly one error, and the fallback is then tried.
        Assert.Single(logFactory.Errors);
    }

    [Fact]
    public void MissingMapOrCultureNameIsRejected()
    {
        var service = Resolve();

        Assert.Throws<ArgumentNullException>(() => service.TryGetValue<string>(null, "en", out _));
        Assert.Throws<ArgumentNullException>(() => service.TryGetValue(Translations, null, out _));
    }
}
