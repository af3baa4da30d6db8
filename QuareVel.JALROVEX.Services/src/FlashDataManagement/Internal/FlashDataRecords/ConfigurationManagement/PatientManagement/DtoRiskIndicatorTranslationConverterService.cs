/*
 * Produces one localized flash record per risk indicator, in ascending order of the indicators'
 * order numbers. Each usable entry gets the indicator's id as its primary record id. Its name
 * translations are narrowed by the injected localization service to the device's localization
 * list, and the result is assigned to the record's translation names. Entries without an indicator
 * or without name translations are dropped, so the output can be shorter than the input.
 */
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.Helper;
using QuareVel.Dto.RiskIndicatorManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using RiskIndicatorFlashRecord = QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement.RiskIndicatorFlashRecord;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement
{
    internal class DtoRiskIndicatorTranslationConverterService : IConvertDtoRiskIndicatorTranslationService
    {
        private readonly ILocalizeFlashDataRecordService _flashDataRecordLocalizationService;

        public DtoRiskIndicatorTranslationConverterService(ILocalizeFlashDataRecordService flashDataRecordLocalizationService)
        {
            // A null localization service is rejected here, since every record depends on it.
            _flashDataRecordLocalizationService = flashDataRecordLocalizationService ?? throw new ArgumentNullException(nameof(flashDataRecordLocalizationService));
        }

        ///<inheritdoc cref="IConvertDtoRiskIndicatorTranslationService"/>
        public IEnumerable<RiskIndicatorFlashRecord> Convert(IEnumerable<DtoRiskIndicatorTranslations> riskIndicatorTranslations, IEnumerable<string> deviceLocalizationInformation)
        {
            if (riskIndicatorTranslations == null)
            {
                throw new ArgumentNullException(nameof(riskIndicatorTranslations));
            }

            // Entries whose RiskIndicator is null produce a null key, which the default comparer
            // places before any order number. OrderBy is stable, so entries with equal order
            // numbers keep their input order.
            var orderedRiskIndicators = riskIndicatorTranslations.OrderBy(r => r.RiskIndicator?.OrderNumber).ToList();
            // Materialized once so every localization call gets the same array instead of
            // re-enumerating the caller's sequence per indicator.
            var deviceLocalization = deviceLocalizationInformation.ToArray();

            var riskIndicatorFlashRecords = new List<RiskIndicatorFlashRecord>();
            foreach (var riskIndicator in orderedRiskIndicators)
            {
                // Skipping here, rather than throwing, means one incomplete translation entry does
                // not block the other records.
                if (riskIndicator?.RiskIndicator == null || riskIndicator.NameTranslations == null)
                {
                    continue;
                }

                var flashRecord = new RiskIndicatorFlashRecord
                {
                    PrimaryRecordId = riskIndicator.RiskIndicator.Id
                };

                // The localization service receives the full translation set and the device
                // localization list. Its result is what the record's translation names are filled
                // from.
                var localizedRiskIndicators = _flashDataRecordLocalizationService.GetLocalizationListBySlot(riskIndicator.NameTranslations, deviceLocalization);
                flashRecord.AssignTranslationNames(localizedRiskIndicators);

                riskIndicatorFlashRecords.Add(flashRecord);
            }

            return riskIndicatorFlashRecords;
        }
    }
}
