/*
 * Converts audiology test information into export measurements, either one item at a time or a
 * whole list, with a shared common id passed to both forms.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using System;
    using System.Collections.Generic;
    using global::QuareVel.AudiologyTestManagement.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorMeasurementTypeService
    {
        public MeasurementType Convert(AudiologyTestInformation audiologyTestInformation, Guid commonId);

        /// <summary>
        /// The parameter order is reversed here compared with the single form: commonId comes
        /// first.
        /// </summary>
        public IEnumerable<MeasurementType> Convert(Guid commonId, IEnumerable<AudiologyTestInformation> audiologyTestInformationList);
    }
}
