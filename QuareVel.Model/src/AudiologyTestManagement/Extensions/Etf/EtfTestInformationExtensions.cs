/*
 * Derives three trace arrays for an ETF test from its complex trace points and two complex
 * constants, M and N, unpacked from a byte buffer. Each point z becomes N / z − M. Its magnitude
 * goes into TraceY, its imaginary part into TraceB and its real part into TraceG.
 */
using System;
using System.Numerics;
using QuareVel.AudiologyTestManagement.Model.Etf;

namespace QuareVel.AudiologyTestManagement.Extensions.Etf
{
	public static class EtfTestInformationExtensions
	{
		public static void CalculateTraces(this EtfTestInformation etfTestInformation)
		{
			if (etfTestInformation.TraceReList == null)
				return;

			// This runs only while TraceY is null, so the traces are computed once and later calls
			// keep them. TraceImList must be at least as long as TraceReList.
			if (etfTestInformation.TraceY == null)
			{
				var conversionConstants = etfTestInformation.GetConversionConstants();
				var conversionConstantM = conversionConstants[0];
				var conversionConstantN = conversionConstants[1];

				etfTestInformation.TraceY = new double[etfTestInformation.TraceReList.Length];
				etfTestInformation.TraceB = new double[etfTestInformation.TraceReList.Length];
				etfTestInformation.TraceG = new double[etfTestInformation.TraceReList.Length];

				for (int i = 0; i < etfTestInformation.TraceReList.Length; i++)
				{
					var complex = new Complex(etfTestInformation.TraceReList[i], etfTestInformation.TraceImList[i]);
					// For example, z = 2, N = 4 and M = 1 give 4 / 2 − 1 = 1, so Y = 1, B = 0 and
					// G = 1.
					var divide = (conversionConstantN / complex) - conversionConstantM;

					etfTestInformation.TraceY[i] = divide.Magnitude;
					etfTestInformation.TraceB[i] = divide.Imaginary;
					etfTestInformation.TraceG[i] = divide.Real;
				}
			}
		}

		private static Complex[] GetConversionConstants(this EtfTestInformation etfTestInformation)
		{
			var conversionConstantM = new Complex(0, 0);
			var conversionConstantN = new Complex(0, 0);

			// Layout: M as two floats (real, imaginary) at offsets 4 and 8, and N likewise at 12
			// and 16, so the buffer needs at least 20 bytes. Without a buffer, both constants stay
			// zero.
			if (etfTestInformation.ConversionConstantsDB != null)
			{
				var sampleFrequencyHertz = BitConverter.ToUInt16(etfTestInformation.ConversionConstantsDB, 0);
				conversionConstantM = new Complex(
					BitConverter.ToSingle(etfTestInformation.ConversionConstantsDB, 4),
					BitConverter.ToSingle(etfTestInformation.ConversionConstantsDB, 8));

				conversionConstantN = new Complex(
					BitConverter.ToSingle(etfTestInformation.ConversionConstantsDB, 12),
					BitConverter.ToSingle(etfTestInformation.ConversionConstantsDB, 16));
			}

			return new[] { conversionConstantM, conversionConstantN };
		}

	}
}
