/*
 * Derives the Y, B and G traces of an ETF test from its complex trace samples. CalculateTraces
 * returns early when TraceReList is missing or TraceY is already filled, so the arrays are
 * computed only on the first call. GetConversionConstants supplies the two complex constants it
 * needs, read from a byte block.
 */
using System.Numerics;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Etf;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Etf;

public static class EtfTestInformationExtensions
{
    public static void CalculateTraces(this EtfTestInformation? etfTestInformation)
    {
        if (etfTestInformation?.TraceReList is null) return;
            
        if (etfTestInformation.TraceY is null)
        { 
            var conversionConstants = etfTestInformation.GetConversionConstants();
            // With no ConversionConstantsDb both constants are zero, so every point with a nonzero
            // sample gives Y = 0.
            if (etfTestInformation.TraceReList?.Any() is true &&
                etfTestInformation.TraceImList?.Any() is true &&
                conversionConstants is { Length: > 1 })
            {
                var c1 = conversionConstants[0];
                var c2 = conversionConstants[1];
                etfTestInformation.TraceY = new double[etfTestInformation.TraceReList.Length];
                etfTestInformation.TraceB = new double[etfTestInformation.TraceReList.Length];
                etfTestInformation.TraceG = new double[etfTestInformation.TraceReList.Length];
                for (var i = 0; i < etfTestInformation.TraceReList.Length; i++)
                {
                    // Example: c1 = 0, c2 = 2 and sample 1+1i give 2/(1+i) = 1 - 1i, so Y = √2
                    // (magnitude), B = -1 (imaginary part) and G = 1 (real part).
                    var c3 = new Complex(etfTestInformation.TraceReList[i], etfTestInformation.TraceImList[i]);
                    //Y=(c2/c3)-c1 
                    var newItem = c2 / c3 - c1;

                    etfTestInformation.TraceY[i] = newItem.Magnitude;
                    etfTestInformation.TraceB[i] = newItem.Imaginary;
                    etfTestInformation.TraceG[i] = newItem.Real;
                }
            }
        }
    }

    private static Complex[] GetConversionConstants(this EtfTestInformation? etfTestInformation)
    {
            
        Complex conversionConstant1 = new(0,0);
        Complex conversionConstant2 = new(0,0);
        if (etfTestInformation?.ConversionConstantsDb is not null)
        {
            // Each constant is two 32-bit floats at byte offsets 4 and 8, then 12 and 16. Bytes
            // 0–3 are not read, and the block must hold at least 20 bytes or BitConverter throws.
            conversionConstant1 = new Complex(BitConverter.ToSingle(etfTestInformation.ConversionConstantsDb,4),
                BitConverter.ToSingle(etfTestInformation.ConversionConstantsDb,8));
            conversionConstant2 = new Complex(BitConverter.ToSingle(etfTestInformation.ConversionConstantsDb,12),
                BitConverter.ToSingle(etfTestInformation.ConversionConstantsDb,16));
        }
        return [conversionConstant1, conversionConstant2];
    }
}
