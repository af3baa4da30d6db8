using GemBox.Spreadsheet;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;

// ReSharper disable once CheckNamespace
namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// The enumerator is a helper class to transform instances of <see cref="ExcelRow"/> into an entity of the targeting type.
    /// <para>
    /// The class will decorate an given instance of <see cref="System.Collections.IEnumerator" />.
    /// </para>
    /// </summary>
    /// <typeparam name="T">The targeting type of the entity.</typeparam>
    internal class FlatFileRecordEnumerator<T> : IEnumerator<T> where T : class, new()
    {
        /// <summary>
        /// The logging instance.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The sub enumerator.
        /// </summary>
        private readonly IEnumerator<ExcelRow> _subEnumerator;

        private bool _instanceDisposed;

        /// <summary>
        /// Provides a dictionary to convert a column no. to entity field type information.
        /// </summary>
        /// <value>
        /// The column map dictionary.
        /// </value>
        private IReadOnlyDictionary<int, EntityFieldTypeInformation> _columnMap;

        private readonly ProblemHandling _parseErrorHandling;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatFileRecordEnumerator{T}"/> class.
        /// </summary>
        /// <param name="logFactoryService"></param>
        /// <param name="rowEnumerator">The row enumerator.</param>
        /// <param name="entityInformationService">The entity information service.</param>
        /// <param name="parseErrorHandling">Indicator how to handle errors while parsing tokens</param>
        public FlatFileRecordEnumerator(ILogFactoryService logFactoryService, System.Collections.Generic.IEnumerator<ExcelRow> rowEnumerator,
            IProvideEntityInformationService entityInformationService,
            ProblemHandling parseErrorHandling)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _logger = logFactoryService.Create(Constants.LoggerName);
            _parseErrorHandling = parseErrorHandling;

            // A null row enumerator is replaced by an empty one so MoveNext simply returns false.
            _subEnumerator = rowEnumerator ?? new List<ExcelRow>().GetEnumerator();

            // Retrieve all attributes with a ColumnAttribute to convert the simple index given it the file
            // to a property instance.
            HashSet<Type> supportedTypes = new HashSet<Type>
                {
                    // Define here the property types which should be included into the enumeration stream.
                    typeof(string),
                    typeof(DateTime),
                    typeof(DateTime?),
                    typeof(int),
                    typeof(int?),
                    typeof(short),
                    typeof(short?),
                };

            // Only properties of the listed types get a column; other types in the entity are not
            // filled.
            _columnMap = new EntityInformationHelper<T>(logFactoryService).CreateColumnMap(true, supportedTypes, entityInformationService);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (_instanceDisposed)
            {
                return;
            }

            _columnMap = null;
            _instanceDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc />
        public bool MoveNext()
        {
            // Rows are converted lazily in Current, so each read of Current builds a new entity.
            return _subEnumerator.MoveNext();
        }

        /// <inheritdoc />
        public void Reset()
        {
            _subEnumerator.Reset();
        }

        /// <summary>
        /// Gets the current element.
        /// <para>
        /// Use the <see cref="MoveNext"/> method to say if the movement to the next element was successful.
        /// Once, the move was successful the current element will now be holded in <see cref="Current"/>.
        /// The movement must be executed before the current element can be accessed.
        /// </para>
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public T Current
        {
            get
            {
                // Prepare converted output entity record
                return Transform(_subEnumerator.Current);
            }
        }

        /// <inheritdoc />
        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        /// <summary>
        /// Transforms the specified delimited line to an entity.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>Returns an entity containing all fields read from the row.</returns>
        private T Transform(ExcelRow row)
        {
            // A fresh entity is made per call; a null row gives an entity with default values.
            T entity = Activator.CreateInstance<T>(); // Prepare converted output entity record

            if (row == null)
            {
                return entity;
            }

            int rowIndex = row.Index;
            string fieldValue = null;
            try
            {
                // Load all columns, in case the number of lines exceed the column length, ignore them.
                CellRange cells = row.Cells;
                int maxColumnIndex = cells.LastColumnIndex;

                foreach (KeyValuePair<int, EntityFieldTypeInformation> item in _columnMap ?? new Dictionary<int, EntityFieldTypeInformation>())
                {
                    // Column numbers in the map start at 1 while cell indexes start at 0.
                    int colIndex = item.Key - 1;

                    // Filter if line is too short
                    if (colIndex > maxColumnIndex)
                    {
                        // Stops at the first column past the row end, so missing trailing columns
                        // keep their defaults; this assumes the map is ordered by column.
                        break;
                    }

                    ExcelCell cell = cells[colIndex];
                    // Cells that are not strings, such as empty cells, are skipped and leave the
                    // property unchanged.
                    if (cell.ValueType == CellValueType.String)
                    {
                        fieldValue = cell.StringValue;

                        // Verify, is property info is correct.
                        EntityFieldTypeInformation field = item.Value;
                        PropertyInfo pi = field?.PropertyInfo;
                        if (pi == null)
                        {
                            continue;
                        }

                        Type type = pi.PropertyType;
                        object propertyValue = ConvertTo(fieldValue, type, field.InputFormat);
                        // A null from conversion leaves the property at its default instead of
                        // setting it.
                        if (propertyValue != null)
                        {
                            // Set the value using reflection
                            pi.SetValue(entity, propertyValue, null);
                        }
                    }
                }

                return entity;
            }
            catch (Exception ex)
            {
                // fieldValue holds the last string read, which may be from an earlier column than
                // the one that failed.
                _logger.Error(ex, $"Failure while transforming CSV at line index {rowIndex}, cell content might be '{fieldValue}'.");
                throw;
            }
        }

        /// <summary>
        /// Converts the given <paramref name="content"/> into a typed object.
        /// </summary>
        /// <param name="content">The content to convert.</param>
        /// <param name="targetType">The type of the target.</param>
        /// <param name="inputFormat">Input format of the raw value.</param>
        /// <returns>Returns the converted object.</returns>
        private object ConvertTo(string content, Type targetType, string inputFormat)
        {
            // Strings are stored trimmed, so leading and trailing spaces in the file are lost.
            content = content.Trim();
            if (targetType == typeof(string))
            {
                return content;
            }

            if (string.IsNullOrWhiteSpace(content))
            {
                // A blank value gives null for nullable targets without any warning; for
                // non-nullable targets parsing goes on and fails.
                if (targetType == typeof(DateTime?) || targetType == typeof(int?) || targetType == typeof(short?))
                {
                    return null;
                }
            }

            // Verify type
            switch (targetType)
            {
                // Handle datetype fields
                case Type dt when dt == typeof(DateTime) || dt == typeof(DateTime?):
                    {
                        // Dates must match inputFormat exactly using the invariant culture, e.g.
                        // "yyyyMMdd" accepts "20240131".
                        if (DateTime.TryParseExact(content, inputFormat, CultureInfo.InvariantCulture, DateTimeStyles.None,
                            out var timestamp))
                        {
                            return timestamp;
                        }
                        break;
                    }
                // Handle integer fields
                case Type ti when ti == typeof(int) || ti == typeof(int?):
                    {
                        // Parsing uses the current culture; a value outside the type range fails
                        // like text that is not a number.
                        if (int.TryParse(content, out var result))
                        {
                            return result;
                        }
                        break;
                    }
                // Handle short fields
                case Type ti when ti == typeof(short) || ti == typeof(short?):
                    {
                        if (short.TryParse(content, out var result))
                        {
                            return result;
                        }
                        break;
                    }
            }

            // Throw error message if conversion was not possible
            if (_parseErrorHandling != ProblemHandling.Ignore)
            {
                // Log or throw error message
                string errorMessage = $"Could not convert '{content}' to type {targetType}.";
                if (_parseErrorHandling == ProblemHandling.Throw)
                {
                    throw new DataExchangeStreamException(errorMessage);
                }

                _logger.Warning(errorMessage);
            }

            return null;
        }
    }
}
