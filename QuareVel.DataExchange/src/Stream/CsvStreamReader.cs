using System;
using System.Collections;
using System.Collections.Generic;
using GemBox.Spreadsheet;
using QuareVel.DataExchange.ResourceFiles;
using QuareVel.Logger.Contracts.Services;
using System.IO;
using System.Text;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Contracts.Services.Stream;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.FileSystem.Contracts.Services;

// ReSharper disable once CheckNamespace
namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Provides a entity stream to read value from a CSV file.
    /// </summary>
    /// <typeparam name="T">Type of the target entity</typeparam>
    /// <seealso cref="System.Collections.Generic.IEnumerable{T}" />
    public class CsvStreamReader<T> : IEnumerable<T>, IDisposable where T : class, new()
    {
        private readonly IProvideEntityInformationService _entityInformationService;
        private readonly ILogFactoryService _logFactoryService;
        private readonly ILogger _logger;
        private readonly Encoding _fileEncoding;

        /// <summary>
        /// Indicator if a <see cref="FlatFileRecordEnumerator{T}"/> is created in case of errors.
        /// Errors can always thrown as exceptions.
        /// </summary>
        public ProblemHandling ParseErrorHandling { get; set; }

        /// <summary>
        /// Gets or sets the field separator.
        /// </summary>
        /// <value>
        /// The field separator.
        /// </value>
        [System.ComponentModel.Localizable(false)]
        public char Separator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the header line should be skipped.
        /// </summary>
        /// <value>
        /// <c>true</c> if header line should be skipped; otherwise, <c>false</c>.
        /// </value>
        [System.ComponentModel.Localizable(false)]
        public bool SkipHeaderLine { get; set; }

        /// <summary>
        /// Gets or sets a value of an end of file marker. If a record with is the marker is found, the enumeration is stopped.
        /// </summary>
        /// <value>
        /// <c>null</c> if there is undefined.
        /// </value>
        [System.ComponentModel.Localizable(false)]
        public string EndOfFileMarker { get; set; }

        /// <summary>
        /// Gets the reader file name.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string FileName { get; protected set; }

        /// <summary>
        /// Gets or sets the reader instance for the csv file.
        /// </summary>
        /// <value>
        /// The reader.
        /// </value>
        protected StreamReader Reader { get; set; }

        /// <summary>
        /// Gets the file instance.
        /// </summary>
        /// <value>
        /// The file.
        /// </value>
        private ExcelFile File { get; set; }

        /// <summary>
        /// Gets the worksheet.
        /// </summary>
        /// <value>
        /// The worksheet.
        /// </value>
        private ExcelWorksheet Worksheet { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="CsvStreamReader{T}" /> class.
        /// </summary>
        /// <param name="logFactoryService"></param>
        /// <param name="entityInformationService"></param>
        /// <param name="encoding">If <paramref name="encoding" /> is <c>null</c> <see cref="Encoding.Default"/> is used.</param>
        /// <exception cref="ArgumentNullException">logger
        /// or
        /// encoding</exception>
        // ReSharper disable once UnusedParameter.Local
        private CsvStreamReader(ILogFactoryService logFactoryService, IProvideEntityInformationService entityInformationService, Encoding encoding = null)
        {
            _logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _entityInformationService = entityInformationService ?? throw new ArgumentNullException(nameof(entityInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);

            // Reading the lazy value sets the spreadsheet library license once per process before
            // any file is loaded.
            _ = GemBoxBase.GemBoxLicenseInit.Value;

            // Defaults: unconvertible values are dropped silently, fields are comma-separated and
            // the first line is treated as data.
            ParseErrorHandling = ProblemHandling.Ignore;
            Separator = ',';
            SkipHeaderLine = false;

            // With no encoding given, Encoding.Default is used, which on .NET 8 is UTF-8.
            _fileEncoding = encoding ?? Encoding.Default;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsvStreamReader{T}" /> class.
        /// </summary>
        /// <param name="logFactoryService">Logging service</param>
        /// <param name="fileSystemOperationsService">Allows to access filesystem operations.</param>
        /// <param name="entityInformationService">The entity information service.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="encoding">If <paramref name="encoding" /> is <c>null</c> <see cref="Encoding.Default"/> is used.</param>
        /// <exception cref="DataExchangeStreamException"></exception>
        public CsvStreamReader(ILogFactoryService logFactoryService,
            IProvideFileSystemOperationsService fileSystemOperationsService,
            IProvideEntityInformationService entityInformationService,
            string fileName,
            Encoding encoding = null)
            : this(logFactoryService, entityInformationService, encoding)
        {
            if (fileSystemOperationsService == null)
            {
                throw new ArgumentNullException(nameof(fileSystemOperationsService));
            }

            // Validate filename argument.
            if (!fileSystemOperationsService.IsFileNameValid(fileName))
            {
                // The file name is checked before any open attempt, so an invalid name never
                // reaches the StreamReader.
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax ?? "{0}", fileName));
            }

            FileName = fileName;

            // Each failure while opening the file is wrapped in DataExchangeStreamException with a
            // message naming the file.
            try
            {
                Reader = new StreamReader(fileName, _fileEncoding);
            }
            catch (UnauthorizedAccessException accessEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileAccessDenied ?? "{0}", fileName), accessEx);
            }
            catch (ArgumentException argEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenExceptionSystemDeviceName ?? "{0}", fileName), argEx);
            }
            catch (DirectoryNotFoundException dirEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenException_InvalidPath ?? "{0}", fileName), dirEx);
            }
            catch (PathTooLongException pathEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.PathTooLongExceptionMessage ?? "{0}", fileName), pathEx);
            }
            catch (IOException diskEx)
            {
                // This catch comes after the more specific IOException subclasses above, since
                // those are caught first.
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax ?? "{0}", fileName), diskEx);
            }
            catch (System.Security.SecurityException secEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied ?? "{0}", fileName), secEx);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsvStreamReader{T}" /> class.
        /// </summary>
        /// <param name="logFactoryService">Logging service</param>
        /// <param name="entityInformationService">The entity information service.</param>
        /// <param name="stream">System Stream to read from</param>
        /// <param name="encoding">If <paramref name="encoding" /> is <c>null</c> <see cref="Encoding.Default"/> is used.</param>
        /// <exception cref="DataExchangeStreamException">
        /// </exception>
        // ReSharper disable once UnusedParameter.Local
        public CsvStreamReader(ILogFactoryService logFactoryService, IProvideEntityInformationService entityInformationService, System.IO.Stream stream, Encoding encoding = null)
            : this(logFactoryService, entityInformationService, encoding)
        {
            try
            {
                // FileName stays null for a stream source, so the messages below may receive no
                // file name.
                Reader = new StreamReader(stream, _fileEncoding);
            }
            catch (UnauthorizedAccessException accessEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileAccessDenied ?? "{0}", FileName ?? Resources.NoFileName), accessEx);
            }
            catch (ArgumentException argEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenExceptionSystemDeviceName ?? "{0}", FileName), argEx);
            }
            catch (IOException diskEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax ?? "{0}", FileName), diskEx);
            }
            catch (System.Security.SecurityException secEx)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied ?? "{0}", FileName), secEx);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsvStreamReader{T}" /> class.
        /// </summary>
        /// <param name="logFactoryService">Logging service</param>
        /// <param name="entityInformationService">The entity information service.</param>
        /// <param name="rawData">The raw data.</param>
        /// <param name="encoding">If <paramref name="encoding" /> is <c>null</c> <see cref="Encoding.Default" /> is used.</param>
        /// <exception cref="DataExchangeStreamException">
        /// </exception>
        // ReSharper disable once UnusedParameter.Local
        public CsvStreamReader(ILogFactoryService logFactoryService, IProvideEntityInformationService entityInformationService,
            byte[] rawData, Encoding encoding = null)
            : this(logFactoryService, entityInformationService, new MemoryStream(rawData), encoding)
        {
        }

        /// <summary>
        /// Opens this instance and parses the flat file.
        /// </summary>
        public void Open()
        {
            if (Reader == null)
            {
                throw new InvalidOperationException("Reader is undefined");
            }

            // Results of an earlier Open are dropped first, so a failed load leaves no stale
            // worksheet to enumerate.
            File = null;
            Worksheet = null;

            try
            {
                // Numbers are not parsed and line breaks inside quotes are not allowed, so every
                // cell stays text and the enumerator does the type conversion.
                CsvLoadOptions o = new CsvLoadOptions(Separator) { ParseNumbers = false, AllowNewLineInQuotes = false };
                File = ExcelFile.Load(Reader, o);
                if (File == null)
                {
                    return;
                }

                ExcelWorksheetCollection worksheets = File.Worksheets;
                if (worksheets == null || worksheets.Count == 0)
                {
                    return;
                }

                Worksheet = worksheets[0]; // Assume here that the dedicated page uses the first page.
                ExcelRowCollection rows = Worksheet?.Rows;
                if (rows == null)
                {
                    return;
                }

                // Skip first line
                if (SkipHeaderLine && rows.Count > 0)
                {
                    // Removing the header from the loaded rows makes enumeration start at the
                    // first data line.
                    rows.Remove(0);
                }

                // The marker is removed only when it is alone in the last row and equals the
                // marker ignoring case; a marker elsewhere is read as data.
                if (EndOfFileMarker != null && rows.Count > 0)
                {
                    ExcelRow last = rows[rows.Count - 1];
                    ExcelCellCollection cols = last.AllocatedCells;
                    if (cols.Count == 1)
                    {
                        ExcelCell cell = cols[0];
                        if (cell.ValueType == CellValueType.String)
                        {
                            if (string.Compare(cell.StringValue, EndOfFileMarker, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                rows.Remove(rows.Count - 1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading file \"{0}\".", FileName);
                throw;
            }
        }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        public void Close()
        {
            if (Reader == null)
            {
                return;
            }

            try
            {
                // Buffered data is dropped before closing since nothing more will be read.
                Reader.DiscardBufferedData();
                Reader.Close();
                Reader = null;
            }
            catch (ObjectDisposedException ex)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileCloseException_WriterAlreadyClosed ?? "{0}", FileName ?? Resources.NoFileName), ex);
            }
            catch (IOException ex)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileCloseException_IoFailure ?? "{0}", FileName ?? Resources.NoFileName), ex);
            }
            catch (EncoderFallbackException ex)
            {
                throw new DataExchangeStreamException(string.Format(Resources.FlatFileStreamWriter_FileCloseException_UnicodeSurrogate ?? "{0}", FileName ?? Resources.NoFileName), ex);
            }
        }

        private bool _instanceDisposed;

        /// <inheritdoc />
        public void Dispose()
        {
            if (_instanceDisposed)
            {
                return;
            }

            // Close runs before the loaded workbook is released; a failing Close leaves the
            // instance not marked as disposed.
            Close();

            File = null;
            Worksheet = null;
            _instanceDisposed = true;

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets an enumerator for elements of the instance. existing simply to satisfy the interface.
        /// </summary>
        /// <returns>
        /// An is <see cref="T:System.Collections.Generic.IEnumerator`1" />.
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Before Open, or after a load with no worksheet, the enumerator receives null and
            // yields no rows.
            return new FlatFileRecordEnumerator<T>(_logFactoryService, Worksheet?.Rows.GetEnumerator(), _entityInformationService, ParseErrorHandling);
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
