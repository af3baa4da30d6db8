/*
 * Two enums describe an export run. Oz7DataExchangeMessageCategory gives numeric codes: 2xx for
 * progress and success, 4xx for failures while loading, converting, writing or marking records,
 * and 9xx for configuration, output folder and selection problems. Oz7DataExchangeSummary gives
 * the overall outcome of one run.
 */
namespace QuareVel.DataExchange.Oz7.Model.MessageHub;

public enum Oz7DataExchangeMessageCategory
{
  StartExportInfo = 200,
  ExportedPatientAndTestsToFileInfo = 201,
  ExportedTestSuccessfully = 210,
  GeneralFailureWhileExportingData = 400,
  FailureWhileLoadingExportData = 401,
  SkippedTestRecordWithWriteToTargetFailure = 402,
  SkippedTestRecordWithConversionFailure = 403,
  NoPatientTestDataToExport = 404,
  FailureWhileMarkingExportedRecords = 405,
  ConfigurationMissing = 900,
  OutputFolderNotExist = 901,
  OutputFolderNameInvalid  = 902,
  ExportDataSelectionInvalid = 910
}

public enum Oz7DataExchangeSummary
{
  Ok = 0,
  WithProblems = 1,
  Error = 2,
  SkippedNoData = 3
}
