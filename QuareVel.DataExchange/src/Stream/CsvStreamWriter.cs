/*
 * Writes entities of T as delimited text lines to a file or a caller-supplied stream. The
 * constructor builds a column map from getter-readable properties sorted by order number; Open
 * prepares the StreamWriter, captures the number culture and quoting flag in Initialize, and
 * writes the header for new output. Write turns each entity into one line by walking the column
 * map in key order, padding gaps in numbering with empty fields, while GetFormattedValue formats
 * each cell. Close, also reached from Dispose, appends the end-of-file marker and releases the
 * writer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using QuareVel.DataExchange.Contracts.Services.Stream;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.DataExchange.Model.Options;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataExchange.Stream
{
	public class CsvStreamWriter<T>: ICsvStreamWriter<T>
		where T: class
	{
		readonly ILogger _logger;
		readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
		readonly IReadOnlyDictionary<int, EntityFieldTypeInformation> _columnMap;
		protected bool IsNewStream;
		/// <summary>
		/// Set by callers that supply Stream and keep it open after this writer is done; Open
		/// resets it to false when it opens CurrentFileName itself.
		/// </summary>
		public bool IsStreamOwnedExternally;
		bool _isInitialized;
		CultureInfo _numberFormatCulture;
		bool _replaceQuotationMark;
		bool _instanceDisposed;

		public CsvOptions Options { get; protected set; }
		protected StreamWriter Writer { get; set; }
		public System.IO.Stream Stream { get; set; }
		public DataExchangeFormatType OutputFormat { get; set; }
		public string CurrentFileName { get; set; }


		public CsvStreamWriter(ILogFactoryService logFactoryService,
							   IProvideEntityInformationService entityInformationService,
							   IProvideFileSystemOperationsService fileSystemOperationsService)
		{
			if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

			_fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
			_logger = logFactoryService.Create(Constants.LoggerName);
			Options = new CsvOptions();
			var entityInformationHelper = new EntityInformationHelper<T>(logFactoryService);
			_columnMap = entityInformationHelper.CreateColumnMap(false, null, entityInformationService);
			IsNewStream = true;
			_isInitialized = false;
			_replaceQuotationMark = false;
			_numberFormatCulture = CultureInfo.CurrentCulture;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool isDisposing)
		{
			if (_instanceDisposed)
				return;

			if (!isDisposing)
				return;

			Close();

			if (!IsStreamOwnedExternally)
				Stream?.Dispose();
			Stream = null;
			_instanceDisposed = true;
		}

		public void Open()
		{
			if (CurrentFileName != null)
			{
				OutputFormat = DataExchangeFormatType.File;
				// Computed before the FileStream is created, because opening with Create or Append
				// makes the file exist; appending to an existing file therefore skips the header.
				IsNewStream = !Options.Append || !_fileSystemOperationsService.DoesFileExist(CurrentFileName);
				Stream = new FileStream(CurrentFileName, Options.Append ? FileMode.Append : FileMode.Create, FileAccess.Write,
										FileShare.Read, 4096, FileOptions.SequentialScan);
				IsStreamOwnedExternally = false;
			}

			var stream = Stream;
			if (stream == null) throw new ArgumentNullException(nameof(Stream));
			var encoding = Options.Encoding;
			// For an external stream the leaveOpen argument keeps the stream open when the writer
			// is closed; in the owned case closing the writer also closes the stream.
			Writer = IsStreamOwnedExternally
						 ? new StreamWriter(stream, encoding, 1024, true)
						 : new StreamWriter(stream, encoding);
			Writer.AutoFlush = true;

			// Must run before WriteHeader and Write; Write refuses to run until Initialize has set
			// _isInitialized.
			Initialize();

			if (Options.CreateFileHeader)
				WriteHeader();
		}

		void Initialize()
		{
			// The culture is read from the thread at Open time, so later culture changes don't
			// affect numbers written by this writer.
			var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			var numberFormatInfo = cultureInfo.NumberFormat;

			if (string.CompareOrdinal(numberFormatInfo.NumberDecimalSeparator, Options.DecimalPoint) != 0)
			{
				//Since the CurrentCulture can't be modified, first clone the original number format culture...
				cultureInfo = (CultureInfo)cultureInfo.Clone();
				numberFormatInfo = (NumberFormatInfo)numberFormatInfo.Clone();
				numberFormatInfo.NumberDecimalSeparator = Options.DecimalPoint;
				//...then set the decimal separator through the cloned number format culture and assign it the new number format culture to the cloned culture info.
				cultureInfo.NumberFormat = numberFormatInfo;
			}
			_numberFormatCulture = cultureInfo;

			// Whether quotation marks inside string values get replaced is decided once here;
			// changing UnquoteQuotationMark after Open has no effect until the next Open.
			_replaceQuotationMark = Options.UnquoteQuotationMark && !string.IsNullOrEmpty(Options.QuotationMark);
			_isInitialized = true;
		}

		public virtual void Close()
		{
			var writer = Writer;
			if (writer == null)
				return;

			var eof = Options.EndOfFileMarker;
			if (!string.IsNullOrEmpty(eof))
				writer.Write(eof);
			writer.Flush();
			writer.Close();

			writer.Dispose();
			// Clearing Writer makes a second Close a no-op and makes any later Write throw.
			Writer = null;
		}

		public void WriteHeader()
		{
			if (!IsNewStream)
				return;

			var sb = new StringBuilder();
			var separator = Options.Separator;
			var position = 1;
			var quotationMark = Options.ColumnHeaderRowQuotationMark;
			var quote = string.IsNullOrEmpty(quotationMark) ? string.Empty : quotationMark;
			var formatString = $"{quote}{{0}}{quote}";

			foreach (var keyValue in _columnMap)
			{
				var key = keyValue.Key;
				var column = keyValue.Value;
				if (column is null)
					continue;

				// Fills missing column numbers with Col placeholders, e.g. map keys 1 (Id) and 3
				// (Name) with separator ';' give Id;Col2;Name; a separator precedes every column
				// except number 1.
				for (var index = position; index < key; ++index)
				{
					if (index > 1)
						sb.Append(separator);
					sb.AppendFormat(formatString, $"Col{index}");
				}
				position = key + 1;
				if (key > 1)
					sb.Append(separator);
				sb.AppendFormat(formatString, column.Identifier);
			}

			sb.Append(Options.LineFeed);
			Writer?.Write(sb.ToString());
		}

		public void Write(T entity)
		{
			var writer = Writer;
			if (writer == null)
				throw new System.InvalidOperationException("CsvWriter is missing.");

			if (!_isInitialized)
				throw new System.InvalidOperationException("CsvWriter has not been initialized.");

			try
			{
				var sb = new StringBuilder();
				var separator = Options.Separator;
				var position = 1;

				foreach (var keyValue in _columnMap)
				{
					var key = keyValue.Key;
					var column = keyValue.Value;
					if (column is null)
						continue;

					// Adds one separator per step from the previous column up to this key, never
					// before column 1: for keys 1 and 3 the line becomes v1;;v3, matching the
					// header's Col2 gap. This relies on SortedDictionary yielding keys in
					// ascending order.
					for (var i = System.Math.Max(2, position); i <= key; ++i)
						sb.Append(separator);

					position = key + 1;
					var value = GetFormattedValue(column, entity);
					sb.Append(value);
				}

				if (Options.RemoveSpecialChars)
				{
					// Walks backwards so removals don't shift unvisited indexes; it runs before
					// the line feed is appended, so only embedded CR and LF are stripped.
					for (var i = sb.Length - 1; i >= 0; --i)
					{
						var c = sb[i];
						if (c == '\n' || c == '\r')
							sb.Remove(i, 1);
					}
				}
				sb.Append(Options.LineFeed);
				writer.Write(sb.ToString());
			}
			catch (Exception e)
			{
				_logger.Error(e, "Failure while exporting a record.");
				throw;
			}
		}

		string GetFormattedValue(EntityFieldTypeInformation column, T entity)
		{
			try
			{
				var value = string.Empty;

				if (column.CsvHeaderOnly)
					return value;

				var propertyInfo = column.PropertyInfo;
				if (propertyInfo == null)
					return value;

				var outputFormat = column.OutputFormat;
				var fieldValue = propertyInfo.GetValue(entity);
				var maxLength = column.MaxLength;
				var field = new StringBuilder();

				if (propertyInfo.PropertyType == typeof(string))
				{
					var strField = fieldValue as string;
					if (string.IsNullOrEmpty(outputFormat))
						field.Append(strField);
					else
						field.AppendFormat(outputFormat, strField);

					// Truncation happens before quotation marks are added, so MaxLength caps the
					// text alone; a null string with no format yields an empty field.
					if (maxLength > 0 && field.Length > maxLength)
						field.Length = maxLength;

					if (_replaceQuotationMark && !string.IsNullOrEmpty(Options.QuotationMark) && !string.IsNullOrEmpty(Options.QuotationMarkReplacement))
						field.Replace(Options.QuotationMark!, Options.QuotationMarkReplacement);

                    if (field.Length > 0 || Options.QuoteEmptyStrings)
                    {
						field.Insert(0, Options.QuotationMark!);
						field.Append(Options.QuotationMark!);
                    }
                }
				else
				{
					if (fieldValue != null)
					{
						var format = string.IsNullOrEmpty(outputFormat) ? "{0}" : outputFormat;
						// Uses the culture from Initialize, so with DecimalPoint ',' the double
						// 1.5 prints as 1,5; a null non-string value leaves the field empty.
						field.AppendFormat(_numberFormatCulture, format, fieldValue);
					}
				}

				value = field.ToString();
				return value;
			}
			catch (Exception e)
			{
				_logger.Error(e, "Failure while formatting a field value for a record.");
				throw;
			}
		}
	}
}
