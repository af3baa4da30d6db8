/*
 * Turns an ETF perforated-eardrum record into a Noah perforated-eardrum test by pairing each
 * traced pressure value with a sample time. It checks the argument and record type, then builds
 * one pressure point per value in list order. Unlike the other converters it has no try block or
 * logging, so any exception reaches the caller unlogged.
 */
using System;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml
{
    /// <inheritdoc />
    public class NoahEtfPerforatedRecordConverterService : INoahEtfPerforatedRecordConverterService
    {
        /// <inheritdoc />
        public EustachianTubeFunctionPerforatedEarDrumTest ConvertTest(
            QuareVel.AudiologyTestManagement.Model.Etf.EtfTestInformation etfPerfoatedTestInformation)
        {
            if (etfPerfoatedTestInformation == null)
                throw new ArgumentNullException(nameof(etfPerfoatedTestInformation));

            // The record's type code must equal the perforated ETF identifier as an int. Any other
            // code stops the conversion before any array is built.
            if ((int) etfPerfoatedTestInformation.TestTypeCode !=
                (int) FlashDataRecordIdentifiers.EtfPerforatedRecord)
            {
                throw new InvalidOperationException(
                    $"ETF Perforated test has a type code mismatch (actual {etfPerfoatedTestInformation.TestTypeCode} / expected {(int)FlashDataRecordIdentifiers.EtfPerforatedRecord})");
            }

            // An empty pressure list gives an empty array of pressure points and no error.
            var pressurePoints = new PressurePoint_Type[etfPerfoatedTestInformation.TracedaPaList.Length];
            // This is the fixed interval between pressure samples. Sample 10 is at 1.869, which
            // rounds to 1.87.
            var timeStep = 0.18691588785046728;
            for (var i = 0; i < etfPerfoatedTestInformation.TracedaPaList.Length; i++)
            {
                // Time is i times the step, rounded to two decimals, so index 1 gives 0.19 and
                // index 3 gives 0.56. Pressure is the raw value as text.
                pressurePoints[i] = new PressurePoint_Type
                {
                    Pressure = etfPerfoatedTestInformation.TracedaPaList[i].ToString(),
                    Time = Convert.ToDecimal(Math.Round(i * timeStep, 2))
                };
            }

            var etf = new EustachianTubeFunctionPerforatedEarDrumTest
            {
                PressurePoint = pressurePoints
            };

            return etf;
        }
    }
}
