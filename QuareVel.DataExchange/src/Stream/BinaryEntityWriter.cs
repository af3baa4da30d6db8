using GemBox.Spreadsheet;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.DataExchange.Model.Options;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using QuareVel.DataExchange.Contracts.Services.Stream;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.FileSystem.Contracts.Services;

// ReSharper disable once CheckNamespace

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Provides a service to write entities to to a stream in a binary format.
    /// </summary>
    /// <typeparam name="T">The type of entities to write.</typeparam>
    /// <seealso cref="T:System.IDisposable" />
    /// <seealso cref="T:QuareVel.DataExchange.IEntityStreamWriter`1" />
    public class BinaryEntityWriter<T> : IEntityStreamWriter<T> where T : class
    {
        /// <summary>
        /// The logging instance.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Used only by Open to learn whether the target file exists before appending.
        /// </summary>
        private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;

        /// <summary>
        /// Provides a dictionary to convert a column no. to an entity field.
        /// </summary>
        /// <value>
        /// The column map dictionary.
        /// </value>
        private readonly IReadOnlyDictionary<int, EntityFieldTypeInformation> _columnMap;

        /// <summary>
        /// Indicator if a new physical file is substituted.
        /// </summary>
        protected bool IsNewStream;

        /// <summary>
        /// Indicator if a stream initialized by the constructor - in this case it can be disposed externally.
        /// </summary>
        public bool IsStreamOwnedExternally;

        /// <summary>
        /// Write options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        public StreamWriterOptions Options { get; protected set; }

        /// <summary>
        /// Gets or sets the flat file writer instance.
        /// </summary>
        /// <value>
        /// The writer.
        /// </value>
        protected BinaryWriter Writer { get; set; }

        /// <summary>
        /// Gets or sets the stream.
        /// </summary>
        /// <value>
        /// The stream.
        /// </value>
        public System.IO.Stream Stream { get; set; }

        /// <summary>
        /// Gets or sets the format used to output entities.
        /// </summary>
        /// <value>
        /// The format of the output.
        /// </value>
        public DataExchangeFormatType OutputFormat { get; set; }

        /// <summary>
        /// Gets or sets the filename of the file to write.
        /// </summary>
        /// <value>
        /// The name of the current file.
        /// </value>
        public string CurrentFileName { get; set; }

        /// <summary>
        /// Encoding used to turn string fields into bytes; it follows Options.Encoding as of the
        /// last Open.
        /// </summary>
        private Encoding _encoding;

        private bool _instanceDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BinaryEntityWriter{T}" /> class.
        /// </summary>
        public BinaryEntityWriter(
            ILogFactoryService logFactoryService,
            IProvideEntityInformationService entityInformationService,
            IProvideFileSystemOperationsService fileSystemOperationsService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // The entity information service is used only while building the column map and is not
            // kept.
            _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
            _logger = logFactoryService.Create(Constants.LoggerName);

            // Defaults are ASCII, appending to an existing file and no end of file marker; callers
            // may change them before Open.
            Options = new StreamWriterOptions
            {
                Encoding = Encoding.ASCII,
                Append = true,
                EndOfFileMarker = null
            };
            _encoding = Options.Encoding;

            // Only string and ushort properties are mapped, matching the two branches handled in
            // GetBinaryValue.
            HashSet<Type> supportedTypes = new HashSet<Type>
                {
                    typeof(string),
                    typeof(ushort),
                };
            _columnMap = new EntityInformationHelper<T>(logFactoryService).CreateColumnMap(false, supportedTypes,
                entityInformationService);

            // Starts out true so a writer handed a ready stream treats it as new; Open recomputes
            // it for files.
            IsNewStream = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="isDisposing">
        /// <c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool isDisposing)
        {
            // A second call, or a call from a finalizer path, does nothing, so Close and the
            // stream dispose run at most once.
            if (_instanceDisposed || !isDisposing)
            {
                return;
            }

            Close();

            // In case the stream was initiated by the constructor, it can be closed externally.
            if (!IsStreamOwnedExternally)
            {
                // A stream set through the public property stays open for its owner unless Open
                // created it from CurrentFileName.
                Stream?.Dispose();
            }
            // Cleared even when owned externally so this instance no longer refers to the caller's
            // stream.
            Stream = null;

            _instanceDisposed = true;
        }

        /// <summary>
        /// Opens the stream.
        /// </summary>
        public void Open()
        {
            // CurrentFileName: If it is undefined, a provided stream must exist.
            if (CurrentFileName != null)
            {
                OutputFormat = DataExchangeFormatType.File;
                // The output counts as new when the file is overwritten or does not exist yet;
                // appending to an existing file gives false.
                IsNewStream = (!Options.Append || !_fileSystemOperationsService.DoesFileExist(CurrentFileName));
                // FileShare.Read lets other readers open the file while it is being written, but
                // no other writer.
                Stream = new FileStream(CurrentFileName, Options.Append ? FileMode.Append : FileMode.Create,
                    FileAccess.Write, FileShare.Read, 4096, FileOptions.SequentialScan);
                // The file stream belongs to this writer, so Dispose will close it.
                IsStreamOwnedExternally = false;
            }

            // Without a file name the caller must have assigned Stream before calling Open.
            System.IO.Stream streamToUse = Stream ?? throw new ArgumentNullException("Stream");

            Encoding encoding = Options.Encoding;
            // The leaveOpen flag follows ownership: an external stream stays open when the
            // BinaryWriter is disposed.
            Writer = new BinaryWriter(streamToUse, encoding, IsStreamOwnedExternally);
            _encoding = encoding;
        }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        /// <inheritdoc />
        public virtual void Close()
        {
            // Close returns at once when Open was never called or the writer is already closed, so
            // calling it twice is harmless.
            BinaryWriter writer = Writer;
            if (writer == null)
            {
                return;
            }

            // End of file marker
            string endOfFileMarker = Options.EndOfFileMarker;
            if (!string.IsNullOrEmpty(endOfFileMarker))
            {
                // BinaryWriter.Write(string) writes a length prefix before the characters, so the
                // marker is not raw text like the record fields.
                writer.Write(endOfFileMarker);
            }

            // Close physical file
            writer.Flush();
            writer.Close();
            writer.Dispose();
            Writer = null;
        }

        /// <summary>
        /// Writes the specified entity to the output stream (e.g. a csv file).
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void Write(T entity)
        {
            // Open must be called before writing records.
            BinaryWriter lineWriter = Writer ?? throw new InvalidOperationException("BinaryWriter is missing.");

            try
            {
                // All fields are collected first so a record is written in one call; a failure
                // while formatting writes nothing for that record.
                List<byte> output = new List<byte>();
                foreach (KeyValuePair<int, EntityFieldTypeInformation> item in _columnMap)
                {
                    EntityFieldTypeInformation column = item.Value;
                    // A column number without field information contributes no bytes, which shifts
                    // the following fields.
                    if (column == null)
                    {
                        continue;
                    }
                    byte[] binaryValue = GetBinaryValue(column, entity);
                    if (binaryValue != null)
                    {
                        output.AddRange(binaryValue);
                    }
                }

                // Writing a byte array writes the raw bytes with no length prefix, so records are
                // fixed-length only through the column lengths.
                lineWriter.Write(output.ToArray());
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while exporting a record.");
                throw;
            }
        }

        /// <summary>
        /// Transform a value into its binary presentation.
        /// </summary>
        /// <param name="column">The column type.</param>
        /// <param name="entity">The entity to read the value from.</param>
        /// <returns>Returns a plain representation for the value.</returns>
        private byte[] GetBinaryValue(EntityFieldTypeInformation column, T entity)
        {
            try
            {
                byte[] binaryValue;

                PropertyInfo pi = column.PropertyInfo;
                string outputFormat = column.OutputFormat;

                Type type = pi?.PropertyType; // PropertyInfo
                if (type == typeof(string))
                {
                    // A null property value gives an empty string, which still yields a
                    // zero-filled field of the declared length.
                    object? rawValue = pi.GetValue(entity);
                    string value = rawValue as string;
                    StringBuilder formattedValue = new StringBuilder();
                    if (string.IsNullOrEmpty(outputFormat))
                    {
                        formattedValue.Append(value);
                    }
                    else
                    {
                        formattedValue.AppendFormat(outputFormat, value);
                    }

                    // Get maximum length of binary data
                    int binaryArrayLength = column.MaxLength;
                    // A length of 1 keeps one byte for data; any other length keeps its last byte
                    // as a zero terminator.
                    if (binaryArrayLength != 1)
                    {
                        // With no declared length the field takes the text length plus one
                        // terminator byte, e.g. "ABC" gives 4 bytes.
                        binaryArrayLength = binaryArrayLength > 0 ? binaryArrayLength : formattedValue.Length + 1;
                    }

                    // Copy & pad content
                    binaryValue = new byte[binaryArrayLength];
                    Array.Clear(binaryValue, 0, binaryArrayLength); // Fill with zeros
                    byte[] bytes = _encoding.GetBytes(formattedValue.ToString());
                    // Text longer than the field is cut; for MaxLength 5 and "ABCDEFG" only "ABCD"
                    // is copied followed by one zero byte.
                    int bytesCount = binaryArrayLength == 1 ? Math.Min(binaryArrayLength, bytes.Length) :
                        Math.Min(binaryArrayLength - 1, bytes.Length);
                    Array.Copy(bytes, binaryValue, bytesCount);
                }
                else if (type == typeof(ushort))
                {
                    // A null ushort is written as zero; BitConverter uses the machine byte order,
                    // two bytes per value.
                    ushort value = (pi.GetValue(entity) as ushort?) ?? 0;
                    binaryValue = BitConverter.GetBytes(value);
                }
                else
                {
                    _logger.Error($"Unsupported field type \"{type}\" in entity of type \"{typeof(T)}\"");
                    // A null result makes Write skip the field, so an unsupported type only logs
                    // and does not stop the record.
                    binaryValue = null;
                }

                return binaryValue;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while formatting a field value for a binary record.");
                throw;
            }
        }
    }
}
