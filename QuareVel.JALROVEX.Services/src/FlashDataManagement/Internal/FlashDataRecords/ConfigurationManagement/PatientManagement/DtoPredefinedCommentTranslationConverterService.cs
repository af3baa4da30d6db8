using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.Helper;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.Dto.PredefinedCommentManagement;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;

/// <summary>
/// Provides the functionality to convert <see cref="DtoPredefinedCommentTranslations"/>.
/// </summary>
internal class DtoPredefinedCommentTranslationConverterService : IConvertDtoPredefinedCommentTranslationService
{
    #region Private Members

    private readonly ILocalizeFlashDataRecordService _flashDataRecordLocalizationService;

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DtoPredefinedCommentTranslationConverterService" /> class.
    /// </summary>
    /// <param name="flashDataRecordLocalizationService">Service that provides helper for flash data record localization.</param>
    public DtoPredefinedCommentTranslationConverterService(
        ILocalizeFlashDataRecordService flashDataRecordLocalizationService)
    {
        _flashDataRecordLocalizationService = flashDataRecordLocalizationService ?? throw new ArgumentNullException(nameof(flashDataRecordLocalizationService));
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Converts the predefined comment with all it's translation.
    /// </summary>
    /// <param name="predefinedCommentTranslations">The predefined comments with its translation.</param>
    /// <param name="deviceLocalizationInformation">The device localization information.</param>
    /// <returns>Returns the predefined comment flash records.</returns>
    public IEnumerable<PredefinedCommentFlashRecord> Convert(
        IEnumerable<DtoPredefinedCommentTranslations> predefinedCommentTranslations,
        IEnumerable<string> deviceLocalizationInformation)
    {
        var result = new List<PredefinedCommentFlashRecord>();

        // Both inputs are materialized up front; a null argument fails here with the exception
        // LINQ raises for null.
        var translations = predefinedCommentTranslations.ToList();
        var localizationInformation = deviceLocalizationInformation.ToArray();

        foreach (var predefinedCommentTranslation in translations)
        {
            // Comments missing either the comment itself or its translation list are skipped
            // without raising an error.
            if (predefinedCommentTranslation is { PredefinedComment: not null, Translations: not null })
            {
                var flashRecord = new PredefinedCommentFlashRecord()
                {
                    PrimaryRecordId = predefinedCommentTranslation.PredefinedComment.Id,
                };
                // Translations are arranged into the slots given by the device's languages, so
                // slot order follows the order of the localization information.
                var translationDictionary =
                    _flashDataRecordLocalizationService.GetLocalizationListBySlot(
                        predefinedCommentTranslation.Translations, localizationInformation);

                // Fills the record's name slots from the per-slot translation mapping.
                flashRecord.AssignTranslationNames(translationDictionary);

                result.Add(flashRecord);
            }
        }

        return result;
    }

    #endregion
}
