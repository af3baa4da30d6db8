/*
 * Contract that builds predefined comment flash records from DTO comment translations, with a
 * separate sequence of device localization strings passed as a second input.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.Dto.PredefinedCommentManagement;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;

public interface IConvertDtoPredefinedCommentTranslationService
{
    IEnumerable<PredefinedCommentFlashRecord> Convert(IEnumerable<DtoPredefinedCommentTranslations> predefinedCommentTranslations, IEnumerable<string> deviceLocalizationInformation);
}
