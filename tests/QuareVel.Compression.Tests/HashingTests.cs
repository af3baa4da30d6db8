/*
 * Builds a small container for each test that holds only the hashing, checksum or activation code
 * parts. It checks their results against fixed expected values and checks how they refuse bad
 * input. The MD5 service returns the same digest as lowercase hex, as a Guid and as raw bytes, and
 * the converter turns hex into bytes and back.
 */
using System.Text;
using QuareVel.Cas;
using QuareVel.Cas.Contracts.Services;
using QuareVel.Crc;
using QuareVel.Crc.Contracts;
using QuareVel.Hashing.Md5;
using QuareVel.Hashing.Md5.Contracts.Services;
using Xunit;

namespace QuareVel.Compression.Tests;

public class HashingTests
{
    /// <summary>
    /// The nine ASCII digits used as checksum input; the CRC test compares the results against
    /// fixed check values for this input.
    /// </summary>
    private static readonly byte[] CheckData = Encoding.ASCII.GetBytes("123456789");

    [Fact]
    public void Md5HashesMatchTheKnownDigest()
    {
        using var resolver = Container.Build(DependencyRegistrationMd5Hashing.RegisterServices);
        var hashService = resolver.Resolve<IProvideMd5HashComputationService>();
        var converterService = resolver.Resolve<IProvideMd5HashConverterService>();

        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hashService.GetMd5Hash("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hashService.GetMdHash(Encoding.UTF8.GetBytes("abc")));
        // The Guid form equals a Guid made from the 16 bytes the converter reads from uppercase
        // hex, so the converter also accepts uppercase digits.
        Assert.Equal(new Guid(converterService.ConvertFromHex("900150983CD24FB0D6963F7D28E17F72")), hashService.GetMd5HashGuid("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", converterService.ConvertToHex(hashService.GetMd5HashBinary("abc")));
    }

    [Fact]
    public void Md5EmptyTextAndMalformedHashRules()
    {
        using var resolver = Container.Build(DependencyRegistrationMd5Hashing.RegisterServices);
        var hashService = resolver.Resolve<IProvideMd5HashComputationService>();
        var converterService = resolver.Resolve<IProvideMd5HashConverterService>();

        // A null text gives an empty string and an empty text gives the empty Guid, rather than a
        // digest being computed.
        Assert.Equal(string.Empty, hashService.GetMd5Hash(null));
        Assert.Equal(Guid.Empty, hashService.GetMd5HashGuid(""));
        // The converter maps exactly 32 hex digits to 16 bytes. A short string is out of range, 32
        // non-hex characters fail to parse, and 15 bytes are refused on the way back.
        Assert.Throws<ArgumentOutOfRangeException>(() => converterService.ConvertFromHex("abc"));
        Assert.Throws<FormatException>(() => converterService.ConvertFromHex(new string('g', 32)));
        Assert.Throws<ArgumentOutOfRangeException>(() => converterService.ConvertToHex(new byte[15]));
    }

    [Fact]
    public void CrcChecksumsMatchTheCheckValues()
    {
        using var resolver = Container.Build(DependencyRegistrationCrc.RegisterServices);
        var crc8Service = resolver.Resolve<IComputeCrc8CheckSumService>();
        var crc16Service = resolver.Resolve<IComputeCrc16ChecksumService>();
        // The check data is wrapped in one 0xff byte on each side, so the offset and length
        // overloads must skip the padding to reach the same checksum.
        var padded = new byte[] { 0xff }.Concat(CheckData).Concat(new byte[] { 0xff }).ToArray();

        Assert.Equal(0xa2, crc8Service.GetChecksum(CheckData.AsSpan()));
        Assert.Equal(0xa2, crc8Service.GetChecksum(padded, 1, CheckData.Length));
        Assert.Equal(0x31c3, crc16Service.GetChecksum(new ArraySegment<byte>(padded, 1, CheckData.Length)));
        // Offset 1 with the full length would read one byte past the end of the unpadded array, so
        // the call is refused.
        Assert.Throws<ArgumentOutOfRangeException>(() => crc8Service.GetChecksum(CheckData, 1, CheckData.Length));
    }

    [Fact]
    public void ActivationCodeRefusesAWrongOrBlankCode()
    {
        // The container for this check registers both the MD5 part and the code verification part.
        using var resolver = Container.Build(DependencyRegistrationMd5Hashing.RegisterServices,
            DependencyRegistrationCodeVerificationSystem.RegisterServices);
        var validationService = resolver.Resolve<IValidateActivationCodeService>();

        Assert.False(validationService.IsValid("REQUEST42", "0000"));
        // A blank code throws, while a wrong code only returns false.
        Assert.Throws<ArgumentNullException>(() => validationService.IsValid("REQUEST42", " "));
    }
}
