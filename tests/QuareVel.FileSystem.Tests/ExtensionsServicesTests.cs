/*
 * Each test resolves one service from a container built by the extensions registration and checks
 * its results on small inputs. The assertions record the services' edge cases: empty and null
 * input, clamped ranges, separators and formatting. xUnit creates a new instance of the class for
 * each test, so each test gets its own container.
 */
using System.IO;
using System.Text;
using QuareVel.Extensions;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using Xunit;

namespace QuareVel.FileSystem.Tests;

public class ExtensionsServicesTests
{
    /// <summary>
    /// Backed by short to show that the formatter maps an int argument onto an enum whose
    /// underlying type is not int.
    /// </summary>
    private enum ShortBacked : short
    {
        None = 0,
        Left = 1,
    }

    private readonly ITypeResolverService _resolver;

    public ExtensionsServicesTests()
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        // RegistrationComplete ends registration and returns the resolver; services are resolved
        // only through it.
        _resolver = typeManagementService.RegistrationComplete();
    }

    [Fact]
    public void PrefixFactoryCreatesIndependentPrefixes()
    {
        var factory = _resolver.Resolve<IProvideStringPrefixFactoryService>();
        // Create() gives an empty first prefix and a comma separator after it, while the second
        // call passes both explicitly; the two prefixes keep separate state.
        var first = factory.Create();
        var second = factory.Create("(", "; ");

        Assert.Equal(new[] { "", ", ", ", " }, new[] { first.Get(), first.Get(), first.Get() });
        Assert.Equal(new[] { "(", "; " }, new[] { second.Get(), second.Get() });
        // Reset makes the next Get return the first prefix again.
        first.Reset();
        Assert.Equal("", first.Get());
    }

    [Fact]
    public void HexDumps()
    {
        var hexDump = _resolver.Resolve<IProvideHexDumpService>();

        // Bytes are written as lowercase two-digit hex, separated by spaces, after the prefix; a
        // null array gives an empty string, not the prefix alone.
        Assert.Equal("TX: 0a ff", hexDump.GetHexDump(new byte[] { 0x0a, 0xff }, "TX: "));
        Assert.Equal(string.Empty, hexDump.GetHexDump((byte[])null, "TX: "));
        // A ushort is written without leading zeros, so 0x01a3 comes out as three digits.
        Assert.Equal("1a3", hexDump.GetHexDump((ushort)0x1a3));
        // With the flag true each character becomes one byte; with false it becomes two bytes, low
        // byte first, and a null prefix adds nothing.
        Assert.Equal(">41 42", hexDump.GetHexDump("AB", true, ">"));
        Assert.Equal("41 00", hexDump.GetHexDump("A", false, null));
        Assert.Equal(string.Empty, hexDump.GetHexDump(string.Empty, true, ">"));
    }

    [Fact]
    public void EnumFormatterUsesNamesAndFormat()
    {
        var formatter = _resolver.Resolve<IProvideEnumFormatterService>();

        // The format string receives the enum name as {0}.
        Assert.Equal("[Monday]", formatter.Format(DayOfWeek.Monday, "[{0}]"));
        // Flag values are split into their names and joined by a comma and a space.
        Assert.Equal("ReadOnly, Hidden", formatter.Format(FileAttributes.ReadOnly | FileAttributes.Hidden));
        Assert.Equal("Left", formatter.Format<ShortBacked>(1));
        Assert.Equal("Left", formatter.Format<ShortBacked>(ShortBacked.Left));
        Assert.Equal("Friday", formatter.Format<DayOfWeek>(5));
        // A null number yields an empty string.
        Assert.Equal(string.Empty, formatter.Format<DayOfWeek>((int?)null));
        // The service also serves as the format provider of string.Format and turns enum arguments
        // into their names.
        Assert.Equal("Day Sunday", string.Format(formatter, "Day {0}", DayOfWeek.Sunday));
    }

    [Fact]
    public void StringBuilderAppendsWithSeparators()
    {
        var service = _resolver.Resolve<IProvideStringBuilderExtensionsService>();

        // Empty and null items are skipped and get no separator; passing false keeps empty items,
        // which gives two separators in a row.
        Assert.Equal("a, b", service.AppendWithSeparator(new StringBuilder(), ", ", "a", "", null, "b").ToString());
        Assert.Equal("a, , b", service.AppendWithSeparator(new StringBuilder(), ", ", false, "a", "", "b").ToString());
        // The builder already holds "x", so the separator comes before the first item; escaped
        // braces end up single.
        Assert.Equal("x; 1-{y}", service.AppendFormatWithSeparator(new StringBuilder("x"), "; ", "{0}-{{y}}", 1).ToString());
        // With no arguments the format text is appended as is, placeholder included.
        Assert.Equal("{0}", service.AppendFormatWithSeparator(new StringBuilder(), "; ", "{0}").ToString());
        Assert.Equal("p:t", service.AppendWithPrefix(new StringBuilder(), "p:", "t").ToString());
    }

    [Fact]
    public void EnumerableToArrayClampsTheRangeAndDropsNulls()
    {
        var service = _resolver.Resolve<IEnumerableExtensionsService>();
        int[] source = [1, 2, 3, 4, 5];

        // The arguments are start index and count: start 1, count 2 takes 2 and 3; start 3, count
        // 10 is cut at the end to 4 and 5; a start past the end gives an empty array.
        Assert.Equal(new[] { 2, 3 }, service.ToArray(source, 1, 2));
        Assert.Equal(new[] { 4, 5 }, service.ToArray(source, 3, 10));
        Assert.Empty(service.ToArray(source, 7, 1));
        // Without a range, null elements are left out.
        Assert.Equal(new[] { "a", "b" }, service.ToArray(new[] { "a", null, "b" }));
        // A null source yields an empty list instead of throwing.
        Assert.Empty(service.ToNotNullList<string>(null));
    }

    [Fact]
    public void ComparerForElementsDecidesByThePredicate()
    {
        var service = _resolver.Resolve<IEnumerableExtensionsService>();
        var words = new[] { "Abc", "abc", "x" };

        // Equality comes from the predicate alone; here it ignores case, so "Abc" and "abc" count
        // as one element.
        var comparer = service.CreateComparerForElements(words, (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase));

        // Distinct keeps the first of equal elements, so "Abc" is the one that stays.
        Assert.Equal(new[] { "Abc", "x" }, words.Distinct(comparer));
        Assert.Equal(2, service.ToHashSet(words, comparer).Count);
    }

    [Fact]
    public void TrimWhiteSpacesKeepsTheFirstOfEachRun()
    {
        var service = _resolver.Resolve<IProvideStringExtensionsService>();

        // Each run of white space is cut to its first character: two spaces become one,
        // tab-space-tab becomes the tab, and three spaces become one.
        Assert.Equal("SELECT a,\tb FROM t", service.TrimWhiteSpaces("SELECT  a,\t \tb   FROM t"));
        // A lone space is a run of one and stays.
        Assert.Equal(" ", service.TrimWhiteSpaces(" "));
    }

    [Fact]
    public void TypeInformationTellsNullableEnumsAndPrimitives()
    {
        var service = _resolver.Resolve<ITypeInformationService>();

        Assert.True(service.IsNullableEnum(typeof(DayOfWeek?)));
        Assert.False(service.IsNullableEnum(typeof(DayOfWeek)));
        Assert.False(service.IsNullableEnum(null));
        Assert.True(service.IsNullablePrimitive(typeof(int?)));
        // decimal is not a CLR primitive type, so its nullable form is not counted.
        Assert.False(service.IsNullablePrimitive(typeof(decimal?)));
    }

    [Fact]
    public void MergePutsTheSecondArrayAfterTheFirst()
    {
        var service = _resolver.Resolve<IProvideByteArrayExtensionsService>();

        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, service.Merge([1, 2, 3], [4, 5]));
    }
}
