/*
 * Builds a single summary string for one patient's risk indicator entry. The string holds the
 * patient summary and the risk indicator summary when those objects are supplied, then the
 * patient's Unknown/No/Yes value. It ends with the raw patient id or risk indicator id for
 * whichever of the two objects was null. The patient part comes from the patient information
 * summary service, and the indicator part comes from the risk indicator summary service. A prefix
 * service, created fresh for each call, supplies the text placed before every segment.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

/// <summary>
/// Patient risk indicator summary service namespace.
/// </summary>
namespace QuareVel.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Patient risk indicator summary service class definition.
    /// </summary>
    /// <seealso cref="QuareVel.RiskIndicatorManagement.Contracts.Services.IProvidePatientRiskIndicatorSummaryService" />
    internal class PatientRiskIndicatorSummaryService : IProvidePatientRiskIndicatorSummaryService
    {
        #region Private Fields

        /// <summary>
        /// Supplies the full patient summary text when patient information is passed in.
        /// </summary>
        private readonly IProvideDtoPatientInformationSummary _dtoPatientInformationSummaryService;
        /// <summary>
        /// Supplies the risk indicator text; the requested language is passed through to it.
        /// </summary>
        private readonly IProvideRiskIndicatorSummaryService _riskIndicatorSummaryService;
        /// <summary>
        /// Factory for the prefix service; Get creates a new one on every call instead of keeping
        /// one in a field.
        /// </summary>
        private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientRiskIndicatorSummaryService" /> class.
        /// </summary>
        /// <param name="dtoPatientInformationSummaryService">The dto patient information summary service.</param>
        /// <param name="riskIndicatorSummaryService">The risk indicator summary service.</param>
        /// <param name="stringPrefixFactoryService">The string prefix factory service.</param>
        public PatientRiskIndicatorSummaryService(
            IProvideDtoPatientInformationSummary dtoPatientInformationSummaryService,
            IProvideRiskIndicatorSummaryService riskIndicatorSummaryService,
            IProvideStringPrefixFactoryService stringPrefixFactoryService)
        {
            // Every dependency is required; a null one throws ArgumentNullException when the
            // object is constructed.
            _dtoPatientInformationSummaryService = dtoPatientInformationSummaryService
                ?? throw new ArgumentNullException(nameof(dtoPatientInformationSummaryService));
            _riskIndicatorSummaryService = riskIndicatorSummaryService
                ?? throw new ArgumentNullException(nameof(riskIndicatorSummaryService));
            _stringPrefixFactoryService = stringPrefixFactoryService
                ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
        }

        #endregion Public Constructors

        #region IProvidePatientRiskIndicatorSummaryService Members

        /// <summary>
        /// Gets summary string of the patient risk indicator.
        /// </summary>
        /// <param name="patientRiskIndicator">The patient risk indicator.</param>
        /// <param name="dtoPatientInformation">Corresponding patient information or null.</param>
        /// <param name="dtoRiskIndicatorTranslation">Corresponding risk indicator translation information or null.</param>
        /// <param name="language">The language of interest.</param>
        /// <returns>
        /// Summary string of the patient risk indicator.
        /// </returns>
        public string Get(PatientRiskIndicator patientRiskIndicator, DtoPatientInformation dtoPatientInformation, DtoRiskIndicatorTranslations dtoRiskIndicatorTranslation, string language)
        {
            // Only patientRiskIndicator is required; the patient information and the translation
            // may each be null.
            if (patientRiskIndicator == null)
            {
                throw new ArgumentNullException(nameof(patientRiskIndicator));
            }

            // One prefix service is shared by every segment of this summary; each Append below
            // calls its Get before adding a segment's text.
            var stringPrefixService = _stringPrefixFactoryService.Create();
            
            var resultBuilder = new StringBuilder();

            // patient#
            if (dtoPatientInformation != null)
            {
                resultBuilder.Append(
                    $"{stringPrefixService.Get()}{_dtoPatientInformationSummaryService.GetFullSummary(dtoPatientInformation)}");
            }

            // risk indicator#
            if (dtoRiskIndicatorTranslation != null)
            {
                // The translation's own summary decides which of its fields appear, based on the
                // language given here.
                resultBuilder.Append(
                    $"{stringPrefixService.Get()}{_riskIndicatorSummaryService.Get(dtoRiskIndicatorTranslation, language)}");
            }

            // Patient owns risk indicator#
            resultBuilder.Append(
                $"{stringPrefixService.Get()}{FieldLabelResources.RiskIndicatorAssociation_PatientRisk}: ");
            // A value outside Unknown, No and Yes matches no case, so the segment ends with the
            // label and ": " and no value text.
            switch (patientRiskIndicator.EPatientRiskIndicatorValue)
            {
                case RiskIndicatorValueType.Unknown:
                    resultBuilder.Append(FieldLabelResources.RiskIndicatorValue_Unknown);
                    break;

                case RiskIndicatorValueType.No:
                    resultBuilder.Append(FieldLabelResources.RiskIndicatorValue_No);
                    break;

                case RiskIndicatorValueType.Yes:
                    resultBuilder.Append(FieldLabelResources.RiskIndicatorValue_Yes);
                    break;
            }

            // With no patient information, the internal patient id stands in for the patient
            // summary. Example: patient information null, translation given, value Yes gives the
            // prefixed risk summary, then the prefixed label with the Yes text, then the prefixed
            // InternalId with PatientId.
            if (dtoPatientInformation == null)
            {
                resultBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.InternalId}: {patientRiskIndicator.PatientId}");
            }

            // With no translation, the raw risk indicator id stands in for the risk indicator
            // summary.
            if (dtoRiskIndicatorTranslation == null)
            {
                resultBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.RiskIndicator_RiskFactorId}: {patientRiskIndicator.RiskIndicatorId}");
            }

            return resultBuilder.ToString();
        }

        #endregion IProvidePatientRiskIndicatorSummaryService Members
    }
}
