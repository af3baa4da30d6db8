/*
 * Exports audiology test datasets into one binary file, OZdata.oz, in a configured folder, then
 * marks the written patients and tests as exported. ExportAsync first checks the selection and the
 * folder, then loads datasets through the export supporter. It converts each dataset into an Oz7
 * record, writes it with a writer from the stream writer provider, and adds a message per test to
 * a message container. Written patients and tests are collected with their last-modified
 * timestamps and passed to MarkAsExported, so tests that failed conversion or writing are left
 * unmarked. The result pairs a summary state (Ok, WithProblems, SkippedNoData or Error) with
 * counts of exported patients, exported tests and skipped tests.
 */
using System.Diagnostics;
using System.Text;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Oz7.Contracts.Model;
using QuareVel.DataExchange.Oz7.Contracts.Services;
using QuareVel.DataExchange.Oz7.Model;
using QuareVel.DataExchange.Oz7.Model.MessageHub;
using QuareVel.DataExchange.Oz7.Resources;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.DataExchange.Contracts.Services.Stream;

namespace QuareVel.DataExchange.Oz7.Services.Exporter;

internal class Oz7ExportService : IProvideOz7ExportService
{
   /// <summary>
   /// Tells the export supporter which selections are accepted, that new and changed tests are
   /// relevant, and which patient and test parts are involved. The same instance is passed to both
   /// RetrieveExportDataAsync and MarkAsExported, so loading and marking use matching rules.
   /// </summary>
   private static readonly QuareVel.DataExchange.Model.ExportCharacteristics Oz7ExportCharacteristics = new(Signatures.DataExchangeOz7,
      new List<ExportSelection>
      {
         ExportSelection.SelectedPatientsAndTests,
         ExportSelection.NewTests,
         ExportSelection.AllPatientsAndTests,
      },
      ExportRelevantData.NewTests | ExportRelevantData.ChangedTests,
      ExportRelevantPatientParts.PatientContact,
      ExportRelevantTestParts.Test);

   private readonly ILogger _logger;
   private readonly IConvertDtoOz7ExportDataToOz7RecordService _oz7RecordConvertService;
   private readonly IProvideBinaryEntityWriterService<Oz7Record> _provideBinaryStreamWriterService;
   private readonly IExportSupporter _exportSupporter;
   private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
   private readonly IMessagingContainerManagerService _containerManagerService;
   private readonly IProvideTestTypeName _audiologyTestTypeNameService;
   private readonly IProvideAudiologyTestResultTextService _testResultTextService;
   /// <summary>
   /// ExportAsync searches these for the service whose category is the patient management category,
   /// to turn a marking failure's message ID into text.
   /// </summary>
   private readonly IProvideMessageIdInformationService[] _messageIdServices;

   public Oz7ExportService(
      ILogFactoryService logFactoryService,
      ITypeResolverService typeResolverService,
      IExportSupporter exportSupporter,
      IConvertDtoOz7ExportDataToOz7RecordService oz7RecordConvertService,
      IProvideBinaryEntityWriterService<Oz7Record> provideBinaryStreamWriterService,
      IProvideFileSystemOperationsService fileSystemOperationsService,
      IMessagingContainerManagerService containerManagerService,
      IProvideMessageIdInformationService[] messageIdServices)
   {
      // This is checked explicitly because it is only used here and not stored; only the logger it
      // creates is kept.
      if (logFactoryService == null)
      {
         throw new ArgumentNullException(nameof(logFactoryService));
      }

      _exportSupporter = exportSupporter ?? throw new ArgumentNullException(nameof(exportSupporter));
      _oz7RecordConvertService = oz7RecordConvertService ?? throw new ArgumentNullException(nameof(oz7RecordConvertService));
      _provideBinaryStreamWriterService = provideBinaryStreamWriterService ?? throw new ArgumentNullException(nameof(provideBinaryStreamWriterService));
      _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
      _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
      _messageIdServices = messageIdServices ?? throw new ArgumentNullException(nameof(messageIdServices));

      _logger = logFactoryService.Create(Constants.LoggerName);
      // Both text services fall back to factory defaults and are used only by
      // GetTestInformationAsString to build per-test message texts.
      _audiologyTestTypeNameService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(Signatures.FactoryDefaultSettings);
      _testResultTextService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(Signatures.FactoryDefaultSettings);
   }

   /// <summary>
   /// Validation failures return Error with empty summary data before any file is opened. Every
   /// outcome leaves its messages in the container created for messageContainerSourceId.
   /// </summary>
   public async Task<(Oz7DataExchangeSummary, Oz7DataExchangeSummaryData)> ExportAsync(
      Oz7ExportConfigurationSetting exportConfiguration, Guid messageContainerSourceId, CancellationToken cancellationToken)
   {
      if (exportConfiguration == null)
      {
         throw new ArgumentNullException(nameof(exportConfiguration));
      }

      // The container is created first so that each early return below can still record why it
      // stopped.
      var messages = _containerManagerService.CreateMessageContainer<Oz7DataExchangeMessageCategory>(messageContainerSourceId);
      var stopwatch = Stopwatch.StartNew();

      var selection = (ExportSelection)exportConfiguration.ExportSelection;

      // The numeric setting is cast to ExportSelection and must be one of the three supported
      // selections. Any other value, including a number with no enum member, is reported together
      // with its raw value.
      if (!Oz7ExportCharacteristics.SupportedSelections.Contains((ExportSelection)exportConfiguration.ExportSelection))
      {
         messages.Add(Oz7DataExchangeMessageCategory.ExportDataSelectionInvalid, $"{StringResources.Oz7ExportService_Label_ExportSelection} {exportConfiguration.ExportSelection}");
         return (Oz7DataExchangeSummary.Error, new Oz7DataExchangeSummaryData());
      }

      if (string.IsNullOrWhiteSpace(exportConfiguration.ExportDirectory) || !_fileSystemOperationsService.IsDirectoryNameValid(exportConfiguration.ExportDirectory))
      {
         messages.Add(Oz7DataExchangeMessageCategory.OutputFolderNameInvalid, $"{StringResources.Oz7ExportService_Label_FolderName} \"{exportConfiguration.ExportDirectory}\"");
         return (Oz7DataExchangeSummary.Error, new Oz7DataExchangeSummaryData());
      }

      // The name is validated before existence is checked, so an invalid name gets its own message
      // category instead of a "does not exist" message.
      if (!_fileSystemOperationsService.DoesFolderExist(exportConfiguration.ExportDirectory))
      {
         _logger.Error($"Export configuraion folder \"{exportConfiguration.ExportDirectory}\" for OZ7 doesn't exist");
         messages.Add(Oz7DataExchangeMessageCategory.OutputFolderNotExist, $"{StringResources.Oz7ExportService_Label_FolderName} \"{exportConfiguration.ExportDirectory}\"");
         return (Oz7DataExchangeSummary.Error, new Oz7DataExchangeSummaryData());
      }

      var exportDataResult = await _exportSupporter.RetrieveExportDataAsync<Dto.DataExchange.Oz7.DtoOz7ExportData>(
         Oz7ExportCharacteristics,
         selection,
         cancellationToken);

      // A null result is treated like an unsuccessful one, because the null-conditional comparison
      // with true is false in both cases.
      if (exportDataResult?.IsOperationSuccessful != true)
      {
         messages.Add(Oz7DataExchangeMessageCategory.FailureWhileLoadingExportData);
         return (Oz7DataExchangeSummary.Error, new Oz7DataExchangeSummaryData());
      }

      // An empty result is reported as skipped, not as an error; the reminder text is added only
      // for the selected patients or new tests selections, not for all patients and tests.
      if (!exportDataResult.Entities.Any())
      {
         string? reminderMessage = null;
         if (selection is ExportSelection.NewTests or ExportSelection.SelectedPatientsAndTests)
         {
            reminderMessage = StringResources.Oz7ExportService_Message_NoTestDataReminder;
         }

         messages.Add(Oz7DataExchangeMessageCategory.NoPatientTestDataToExport, reminderMessage);

         return (Oz7DataExchangeSummary.SkippedNoData, new Oz7DataExchangeSummaryData
         {
            ExportDataSelection = selection,
            NumberOfExportedTests = 0,
            NumberOfExportedPatients = 0,
         });
      }

      // exportedRecordsCount counts every written record, while the dictionaries hold one entry
      // per patient or test ID with its max-modified timestamp. For example, a test written twice
      // raises the record count to 2 but keeps one entry, with the first timestamp.
      var exportedRecordsCount = 0;
      var exportedPatients = new Dictionary<Guid, DateTime>();
      var exportedTests = new Dictionary<Guid, DateTime>();

      var exportFile = Path.Combine(exportConfiguration.ExportDirectory, "OZdata.oz");
      var failedPatients = new List<Guid>();
      var failedTests = new List<Guid>();

      // The writer is declared outside the try so that the finally block can close and dispose it
      // even when ProvideWriter, Open or the loop throws.
      IEntityStreamWriter<Oz7Record>? writer = null;
      try
      {
         writer = _provideBinaryStreamWriterService.ProvideWriter();
         writer.CurrentFileName = exportFile;
         writer.Open();
         foreach (var dataset in exportDataResult.Entities)
         {
            // On a failed conversion the dataset is skipped without writing. The patient ID is
            // stored once in failedPatients, while failedTests gets one entry per failed dataset,
            // so SkippedTests counts datasets.
            var conversionResult = _oz7RecordConvertService.TryConvert(dataset);
            if (!conversionResult.success || conversionResult.record == null)
            {
               if (!failedPatients.Contains(dataset.PatientId))
               {
                  failedPatients.Add(dataset.PatientId);
               }

               failedTests.Add(dataset.AudiologyTestId);
               messages.Add(Oz7DataExchangeMessageCategory.SkippedTestRecordWithConversionFailure, GetTestInformationAsString(dataset));
               continue;
            }

            // Only the write and its bookkeeping are guarded here, so a record that fails to write
            // is reported and the loop goes on. Exceptions from conversion or enumeration reach
            // the outer catch instead.
            try
            {
               writer.Write(conversionResult.record);
               messages.Add(Oz7DataExchangeMessageCategory.ExportedTestSuccessfully, GetTestInformationAsString(dataset));
               exportedRecordsCount++;
               // A patient with several tests is added once, with the PatientMaxModified of its
               // first written dataset.
               if (!exportedPatients.ContainsKey(dataset.PatientId))
               {
                  exportedPatients.Add(dataset.PatientId, dataset.PatientMaxModified);
               }

               if (!exportedTests.ContainsKey(dataset.AudiologyTestId))
               {
                  exportedTests.Add(dataset.AudiologyTestId, dataset.TestMaxModified);
               }
               else
               {
                  _logger.Error($"Data that is exported to Oz7 contains a test more than once (ID \"{dataset.AudiologyTestId}\").");
               }
            }
            catch (Exception e)
            {
               _logger.Error(e, $"Failure while writing export record for patient ID \"{dataset.PatientId}\" and test ID \"{dataset.AudiologyTestId}\".");
               if (!failedPatients.Contains(dataset.PatientId))
               {
                  failedPatients.Add(dataset.PatientId);
               }

               failedTests.Add(dataset.AudiologyTestId);
               messages.Add(Oz7DataExchangeMessageCategory.SkippedTestRecordWithWriteToTargetFailure, GetTestInformationAsString(dataset));
            }
         }
      }
      catch (Exception e)
      {
         // Returns Error with the counts reached so far and skips marking, so nothing from this
         // run is marked as exported.
         _logger.Error(e, "Failure while exporting to Oz7.");
         messages.Add(Oz7DataExchangeMessageCategory.GeneralFailureWhileExportingData);
         return (Oz7DataExchangeSummary.Error, new Oz7DataExchangeSummaryData
         {
            ExportDataSelection = (ExportSelection)exportConfiguration.ExportSelection,
            ExportFile = exportFile,
            NumberOfExportedPatients = exportedPatients.Count,
            NumberOfExportedTests = exportedTests.Count,
            SkippedTests = failedTests.Count
         });
      }
      finally
      {
         // This runs on every path out of the try, including the return from the catch, so the
         // file is closed and the summary line is logged in all cases.
         if (writer != null)
         {
            writer.Close();
            writer.Dispose();
         }
         _logger.Info($"Oz7: Exported {exportedRecordsCount} records ({exportedPatients.Count} patient(s), {exportedTests.Count} test(s)) in {stopwatch.Elapsed.TotalMilliseconds:N0} ms to file '{exportFile}'.");
      }

      // bei fehlgeschlagenen Tests nicht markieren

      foreach (var patientId in failedPatients.ToList())
      {
         if (exportedPatients.ContainsKey(patientId))
         {
            failedPatients.Remove(patientId);
         }
      }

      // Only tests that were actually written are in exportedTests, so tests that failed
      // conversion or writing are not marked.
      var exportResult = _exportSupporter.MarkAsExported(Oz7ExportCharacteristics, exportedPatients, exportedTests);
      if (!exportResult.MarkingSuccessful)
      {
         // The text is looked up only when the result carries a patient data access message ID. It
         // stays null when no message-ID service has the patient management category.
         var exportText = exportResult.PatientDataAccessMessageId != null
            ? _messageIdServices.FirstOrDefault(s => s?.MessageCategoryId == PatientManagementMessageIds.CategoryId)?.GetMessageTextOrDefault(exportResult.PatientDataAccessMessageId.Value)
            : null;
         messages.Add(Oz7DataExchangeMessageCategory.FailureWhileMarkingExportedRecords, exportText);
         return (Oz7DataExchangeSummary.Error, new Oz7DataExchangeSummaryData
         {
            ExportDataSelection = (ExportSelection)exportConfiguration.ExportSelection,
            ExportFile = exportFile,
            NumberOfExportedPatients = exportedPatients.Count,
            NumberOfExportedTests = exportedTests.Count,
            SkippedTests = failedTests.Count
         });
      }
      // This point is reached only when loading, the write loop and marking all succeeded as a
      // whole. Individual tests may still have been skipped.
      var data = new Oz7DataExchangeSummaryData
      {
         ExportDataSelection = (ExportSelection)exportConfiguration.ExportSelection,
         ExportFile = exportFile,
         NumberOfExportedPatients = exportedPatients.Count,
         NumberOfExportedTests = exportedTests.Count,
         SkippedTests = failedTests.Count
      };

      // Partly successful when any test was skipped; for example 5 written and 1 skipped gives
      // WithProblems with SkippedTests 1.
      return (data.SkippedTests == 0 ? Oz7DataExchangeSummary.Ok : Oz7DataExchangeSummary.WithProblems, data);

   }

   /// <summary>
   /// Builds the per-test message text, for example "&lt;record number label&gt;: 4711 / &lt;test
   /// date label&gt;: &lt;date in G format&gt; / &lt;test type name&gt; / &lt;left ear label&gt;:
   /// &lt;result text&gt;". A blank record number is replaced by the not-applicable text followed
   /// by the patient ID in brackets. A null record gives an empty string.
   /// </summary>
   private string GetTestInformationAsString(Dto.DataExchange.Oz7.DtoOz7ExportData? patientRecord)
   {
      if (patientRecord == null)
      {
         return string.Empty;
      }

      var stringBuilder = new StringBuilder();
      var labelDelimiter = " ";
      var fieldDelimiter = " / ";
      var notApplicableText = StringResources.Oz7ExportService_Text_NotApplicable + $" [{patientRecord.PatientId}]";
      stringBuilder.Append($"{FieldLabelResources.PatientField_PatientRecordNumber}:{labelDelimiter}{(string.IsNullOrWhiteSpace(patientRecord.PatientRecordNumber) ? notApplicableText : patientRecord.PatientRecordNumber)}");
      stringBuilder.Append($"{fieldDelimiter}{FieldLabelResources.TestDetailsSubReport_TestDate_Column_Label}:{labelDelimiter}{patientRecord.TestDate:G}");
      stringBuilder.Append($"{fieldDelimiter}{_audiologyTestTypeNameService.Get((AudiologyTestManagement.Model.Enums.TestType)patientRecord.TestType)}");

      // TestObject 1 or 3 adds the left-ear result, and 2 or 3 adds the right-ear result, each
      // only when that result has a value. Any other TestObject value adds no ear result.
      if (patientRecord.TestObject is 1 or 3)
      {
         if (patientRecord.LeftEarTestResult != null)
         {
            stringBuilder.Append($"{fieldDelimiter}{FieldLabelResources.TestDetailsSubReport_LeftEarResult_Column_Label}:{labelDelimiter}{_testResultTextService.Get((AudiologyTestManagement.Model.Enums.AudiologyTestResult)patientRecord.LeftEarTestResult.Value)}");
         }
      }
      if (patientRecord.TestObject is 2 or 3)
      {
         if (patientRecord.RightEarTestResult != null)
         {
            stringBuilder.Append($"{fieldDelimiter}{FieldLabelResources.TestDetailsSubReport_RightEarResult_Column_Label}:{labelDelimiter}{_testResultTextService.Get((AudiologyTestManagement.Model.Enums.AudiologyTestResult)patientRecord.RightEarTestResult.Value)}");
         }
      }

      return stringBuilder.ToString();
   }
}
