/*
 * Shared base for the HiTrack CSV importers. The UpdateField overloads copy a new value onto an
 * existing one and raise a shared modified flag only on a real change.
 * RetrieveElementsAndBuildNormalizedMap loads the existing database elements and indexes them by
 * normalized code. ImportFromFile takes that map, reads CSV records, and skips codes repeated
 * within the file. It passes each record and any matching existing element to a transform
 * callback, then adds newly created elements to the map. A failure on one record is logged and
 * reported without stopping the file, while a failure loading from the database is rethrown. The
 * Format helpers build the message texts.
 */
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Stream;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Text;
using Resources = QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer
{
    internal class HiTrackImportBase
    {
        protected readonly ILogFactoryService LogFactoryService;
        private protected readonly IProvideDateTimeInformation DateTimeInformationService;
        protected readonly ILogger Logger;
        protected readonly IProvideEntityInformationService EntityInformationProviderService;
        protected readonly IProvideFileSystemOperationsService FileSystemOperationsService;

        protected HiTrackImportBase(
            ILogFactoryService logFactoryService,
            IProvideEntityInformationService entityInformationProviderService,
            IProvideFileSystemOperationsService fileSystemOperationsService,
            IProvideDateTimeInformation dateTimeInformationService
        )
        {
            LogFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            EntityInformationProviderService = entityInformationProviderService ?? throw new ArgumentNullException(nameof(entityInformationProviderService));
            FileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
            DateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            Logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        /// <summary>
        /// Returns existing when the two strings are ordinally equal, which includes both being
        /// null. Otherwise it sets modified to true and returns newValue. modified is never reset
        /// to false, so one flag collects changes across many calls; "abc" against "ABC" counts as
        /// a change.
        /// </summary>
        internal static string? UpdateField(
            string? existing,
            string? newValue,
            ref bool modified
        )
        {
            if (string.CompareOrdinal(existing, newValue) == 0)
            {
                return existing;
            }

            modified = true;
            return newValue;
        }

        internal static DateTime? UpdateField(
            DateTime? existing,
            DateTime? newValue,
            ref bool modified
        )
        {
            // Treated as equal when both are null, or both hold the same value. Null against a
            // value counts as a change in either direction.
            if ((existing.HasValue == newValue.HasValue) && (!existing.HasValue || (existing.GetValueOrDefault() == newValue.GetValueOrDefault())))
            {
                return existing;
            }

            modified = true;
            return newValue;
        }

        internal static int? UpdateField(
            int? existing,
            int? newValue,
            ref bool modified
        )
        {
            // Comparing GetValueOrDefault alone would treat null and 0 as equal. The HasValue
            // check keeps them apart, so existing null with new 0 sets modified.
            if ((existing.GetValueOrDefault() == newValue.GetValueOrDefault()) && (existing.HasValue == newValue.HasValue))
            {
                return existing;
            }

            modified = true;
            return newValue;
        }

        internal static bool UpdateField(
            bool existing,
            bool newValue,
            ref bool modified
        )
        {
            if (existing == newValue)
            {
                return existing;
            }

            modified = true;
            return newValue;
        }

        /// <summary>
        /// Calls the database delegate and throws DataExchangeException when it returns null. Any
        /// exception is logged and rethrown. It then maps normalized code to element; elements
        /// whose normalized code is blank are left out of the map but stay in the returned list.
        /// </summary>
        protected (List<T> Elements, Dictionary<string, T> NormalizedMap) RetrieveElementsAndBuildNormalizedMap<T>(
            HiTrackImportKind importKind,
            Func<List<T>> retrieveFromDatabase,
            Func<T, string?> getCode,
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService
        )
        {
            string typeName = HiTrackHelper.GetTypeName(importKind);

            List<T> elements;
            try
            {
                elements = retrieveFromDatabase.Invoke();
                if (elements == null!)
                {
                    Logger.Error("Failed to receive elements of type {0} from database (for HiTrack).", typeName);
                    throw new DataExchangeException($"Failed to receive elements of type {typeName} from database (for HiTrack).");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to receive elements of type {0} from database (for HiTrack).", typeName);
                throw;
            }

            try
            {
                string normalizedCodeFormat = HiTrackHelper.GetNormalizedCodeFormat(importKind);
                var normalizedMap = new Dictionary<string, T>();
                foreach (T element in elements)
                {
                    string? code = getCode.Invoke(element);
                    string normalized = code.GetNormalizedStringContent(normalizedCodeFormat);
                    if (!string.IsNullOrWhiteSpace(normalized))
                    {
                        // On a repeated normalized code the first element keeps the slot. Each
                        // later one is reported as DuplicateCodeInDatabase and is reachable only
                        // through the list.
                        if (!normalizedMap.TryAdd(normalized, element))
                        {
                            // An import might have a case "both exist" and "database has two entities with similar codes".
                            string message = string.Format(Resources.HiTrackPickListImporter_DatabaseElementsWithSameCode ?? "{0} / {1}", typeName, code);
                            messagingService.Add(HiTrackDataExchangeMessageCategory.DuplicateCodeInDatabase, message);
                        }
                    }
                }

                return (elements, normalizedMap);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", typeName);
                throw;
            }
        }

        /// <summary>
        /// transform receives the record, the code derived from the file, the existing element or
        /// null, an id set, the full element list and the messaging service. It returns the element
        /// it created or updated, or null. This method never adds to the id set; it hands the same
        /// set to every transform call and then to deactivationCheck.
        /// </summary>
        internal Dictionary<string, TPath> ImportFromFile<THiTrack, TPath>(
            HiTrackImportKind importKind,
            string fileName,
            Func<IMessagingService<HiTrackDataExchangeMessageCategory>, (List<TPath> Elements, Dictionary<string, TPath> Map)> retrieveAndBuildMap,
            Func<THiTrack, string?> getCodeHiTrack,
            Func<THiTrack, string, TPath?, ISet<Guid>, List<TPath>, IMessagingService<HiTrackDataExchangeMessageCategory>, TPath?> transform,
            Func<THiTrack, string>? getAdditionalMessage,
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService,
            Action<TPath, ISet<Guid>, IMessagingService<HiTrackDataExchangeMessageCategory>>? deactivationCheck = null
        )
            where THiTrack : class, new()
            where TPath : class
        {
            string typeName = HiTrackHelper.GetTypeName(importKind);

            (List<TPath> elements, Dictionary<string, TPath> map) = retrieveAndBuildMap.Invoke(messagingService);

            HashSet<Guid> idHashSet = new HashSet<Guid>();
            string normalizedCodeFormat = HiTrackHelper.GetNormalizedCodeFormat(importKind);

            // Reads the file as ASCII. The using block disposes the reader before the deactivation
            // pass.
            using (var reader = new CsvStreamReader<THiTrack>(
                LogFactoryService,
                FileSystemOperationsService,
                EntityInformationProviderService,
                fileName,
                Encoding.ASCII
            ))
            {
                // Tracks normalized codes seen so far in this file only. Codes already in the
                // database do not count as duplicates here.
                var codesAlreadyImported = new HashSet<string>();
                reader.Open();
                foreach (THiTrack? hiTrackRecord in reader)
                {
                    // Null records are skipped without a message.
                    if (hiTrackRecord == null!)
                    {
                        continue;
                    }

                    string? codeAscii = getCodeHiTrack.Invoke(hiTrackRecord);
                    try
                    {
                        // The code is reduced to its numeric content in the import kind's format,
                        // then normalized. That normalized value is both the duplicate key and the
                        // map lookup key.
                        string? code = codeAscii.GetNumericStringContent(normalizedCodeFormat);
                        string? normalized = code.GetNormalized();

                        // A second record with the same normalized code is reported as
                        // DuplicateCodeInImport and skipped. The first record's result stands.
                        if (!codesAlreadyImported.Add(normalized))
                        {
                            string? additionalMessage = getAdditionalMessage?.Invoke(hiTrackRecord) ?? string.Empty;
                            string message = string.Format(
                                Resources.HiTrackPickListImporter_DuplicateCodeImportFailure,
                                typeName,
                                codeAscii,
                                additionalMessage
                            );
                            messagingService.Add(HiTrackDataExchangeMessageCategory.DuplicateCodeInImport, message);
                            continue;
                        }

                        // A hit means the record updates an existing element. The map entry is
                        // left as it is whatever transform returns.
                        bool isUpdateNotImport = map.TryGetValue(normalized, out TPath? existing);

                        TPath? transformed = transform.Invoke(hiTrackRecord, code, existing, idHashSet, elements, messagingService);
                        // With no match, a null result means nothing was created, and only a
                        // non-null result is added under the normalized code.
                        if (isUpdateNotImport || (transformed == null!))
                        {
                            // Update or no-op.
                            continue;
                        }

                        // Import
                        map.Add(normalized, transformed);
                    }
                    catch (Exception e)
                    {
                        // Logs the error and adds a SingleImportFailure message with the raw code,
                        // then goes on with the next record.
                        Logger.Error(e, "Failure during import ({0}: '{1}')", typeName, codeAscii);
                        messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, FormatWithException(
                                Resources.HiTrackPickListImporter_SingleImportFailure,
                                typeName,
                                codeAscii,
                                e
                            )
                        );
                    }
                }
            }

            // Runs only after the whole file has been read, once for each element in the list,
            // using the id set as the transforms left it.
            if (deactivationCheck != null)
            {
                foreach (TPath element in elements)
                {
                    deactivationCheck.Invoke(element, idHashSet, messagingService);
                }
            }

            // Holds the database entries plus every element created from the file.
            return map;
        }

        /// <summary>
        /// With a null message, falls back to "{0} / {1}: {2}". Example: type name "Site", code
        /// "12" and exception message "bad" give "Site / 12: bad".
        /// </summary>
        internal static string FormatWithException(string message, string typeName, string? code, Exception e)
        {
            return FormatWithText(message, typeName, code, e.Message);
        }

        internal static string FormatWithText(string message, string typeName, string? code, string text)
        {
            return string.Format(message ?? "{0} / {1}: {2}", typeName, code, text);
        }

        internal static string FormatWithoutException(string message, HiTrackImportKind kind)
        {
            // Uses "-" as the text when there is no exception to report.
            return FormatWithText(message, kind, "-");
        }

        internal string FormatWithException(string message, HiTrackImportKind kind, Exception e)
        {
            return FormatWithText(message, kind, e.Message);
        }

        /// <summary>
        /// Resolves the kind to its type name. A null message falls back to "{0}: {1}".
        /// </summary>
        private static string FormatWithText(string message, HiTrackImportKind kind, string text)
        {
            string typeName = HiTrackHelper.GetTypeName(kind);
            return string.Format(message ?? "{0}: {1}", typeName, text);
        }
    }
}
