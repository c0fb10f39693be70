/*
 * Reads worksheet cells into properties of module objects. DetermineType maps a property's CLR
 * type to ExcelReaderSupportedTypes flags, adding Array for array properties. TryReadCellValue
 * uses the flags to pick a string conversion and reads a cell as one value or as a
 * semicolon-separated list. ReadFixedColumn reads one cell per property, and ReadVariableColumn
 * reads one cell per configured column into an array. On a parse failure both add an
 * invalid-format result and mark the row status invalid; otherwise they update the status and hand
 * the value to SetValue, where a registered type reader may transform it before the property
 * configuration stores it.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Implementation.Information;
using GARVEREN.DataAccess.Implementation.Readers.Infrastructure;
using GARVEREN.DataAccess.Implementation.Readers.TypeReaders;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Validation.Messages;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Configuration;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.Readers
{
    internal abstract class ExcelBaseWorksheetReader
    {
        protected readonly IExcelObjectConfigurator ObjectConfigurator;
        protected readonly IExcelWorksheetInformationForImportService WorksheetInformationService;
        /// <summary>
        /// Type readers keyed by their ExcelType. SetValue looks up the exact property type first,
        /// then the keys typeof(Enum) and typeof(ExcelFlexibleEnum&lt;&gt;), so readers for those
        /// two keys must be registered before enum or flexible-enum properties are read.
        /// </summary>
        private readonly IDictionary<Type, IExcelTypeReader> typeReaders;
        protected readonly IEventService EventService;

        protected ExcelBaseWorksheetReader(IExcelObjectConfigurator objectConfigurator, IExcelWorksheetInformationForImportService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService)
        {
            ObjectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
            WorksheetInformationService = Guard.IsNotNull(worksheetInformationService, nameof(worksheetInformationService));
            // ToDictionary throws ArgumentException if two readers report the same ExcelType, so
            // each type can have only one reader.
            this.typeReaders = Guard.IsNotNull(typeReaders, nameof(typeReaders)).ToDictionary(key => key.ExcelType);
            EventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        /// <summary>
        /// Per-sheet reading context passed to every read call. The wrapper supplies cell text, the
        /// unit system and source version pick the header shown in errors, and both versions are
        /// passed to SetPropertyValue. The versions are not guarded and may be null.
        /// </summary>
        internal sealed class ReaderMetaData
        {
            public ReaderMetaData(IExcelWrapper wrapper, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion, Type objectType, WorksheetInformation worksheetInformation)
            {
                ExcelWrapper = Guard.IsNotNull(wrapper, nameof(wrapper));
                UnitSystem = Guard.IsDefined(units, nameof(units));
                SourceVersion = sourceVersion;
                TargetVersion = targetVersion;
                ObjectType = Guard.IsNotNull(objectType, nameof(objectType));
                WorksheetInformation = Guard.IsNotNull(worksheetInformation, nameof(worksheetInformation));
            }

            public IExcelWrapper ExcelWrapper { get; }

            public ExcelSystemOfUnits UnitSystem { get; }

            public Version SourceVersion { get; }

            public Version TargetVersion { get; }

            public Type ObjectType { get; }

            public WorksheetInformation WorksheetInformation { get; }
        }

        /// <summary>
        /// Maps a property type to the flag used for reading, based on its element type when it has
        /// one. For example, int?[] gives Integer | Array and a flexible enum gives String, while a
        /// type matched by no branch throws NotSupportedException.
        /// </summary>
        internal ExcelReaderSupportedTypes DetermineType(Type propertyType)
        {
            ExcelReaderSupportedTypes type;

            // Captured before propertyType is replaced by its element type, because after that the
            // array information is gone.
            var isArray = propertyType.IsArray;
            propertyType = propertyType.HasElementType
                ? propertyType.GetElementType()
                : propertyType;

            if (propertyType == typeof(string))
            {
                type = ExcelReaderSupportedTypes.String;
            }
            else if (propertyType == typeof(double) || propertyType == typeof(double?))
            {
                type = ExcelReaderSupportedTypes.Double;
            }
            else if (propertyType == typeof(int) || propertyType == typeof(int?))
            {
                type = ExcelReaderSupportedTypes.Integer;
            }
            else if (propertyType == typeof(Guid) || propertyType == typeof(Guid?))
            {
                type = ExcelReaderSupportedTypes.Guid;
            }
            else if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
            {
                type = ExcelReaderSupportedTypes.DateTime;
            }
            else if (propertyType == typeof(Version))
            {
                type = ExcelReaderSupportedTypes.Version;
            }
            else if (propertyType.IsEnum || propertyType.IsNullable() && propertyType.GetActualType().IsEnum)
            {
                type = ExcelReaderSupportedTypes.Enumeration;
            }
            else if (typeof(ExcelBaseFlexibleEnum).IsAssignableFrom(propertyType))
            {
                type = ExcelReaderSupportedTypes.String;
            }
            else
            {
                throw new NotSupportedException($"Type '{propertyType.Name}' is not a supported type in to be read from an Excel file.");
            }

            if (isArray)
            {
                type |= ExcelReaderSupportedTypes.Array;
            }

            return type;
        }

        /// <summary>
        /// Returns true with result null for a blank cell, true with the converted value on
        /// success, and false when conversion fails. Enumeration, String and every value without
        /// its own case fall back to the raw cell text, so only Double, Integer, Guid, DateTime and
        /// Version are parsed here.
        /// </summary>
        internal bool TryReadCellValue(out object result, IExcelWrapper wrapper, int rowIndex, int colIndex, ExcelReaderSupportedTypes type = ExcelReaderSupportedTypes.String)
        {
            var isArray = (type & ExcelReaderSupportedTypes.Array) == ExcelReaderSupportedTypes.Array;
            // The Array bit is removed so the switch matches on the element type alone; the XOR is
            // only applied when the bit is known to be set.
            type = isArray ? type ^ ExcelReaderSupportedTypes.Array : type;

            // Handle cases where multiple types are acceptable for reading; e.g. A cell can be read as string, double, or int
            switch (type)
            {
                case ExcelReaderSupportedTypes.String:
                case ExcelReaderSupportedTypes.Double | ExcelReaderSupportedTypes.Integer:
                case ExcelReaderSupportedTypes.Double | ExcelReaderSupportedTypes.Guid:
                case ExcelReaderSupportedTypes.Integer | ExcelReaderSupportedTypes.Guid:
                case ExcelReaderSupportedTypes.Double | ExcelReaderSupportedTypes.Integer | ExcelReaderSupportedTypes.Guid:
                default:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value)
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value);

                case ExcelReaderSupportedTypes.Double:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseDoubleAsInvariant())
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseDoubleAsInvariant());

                case ExcelReaderSupportedTypes.Integer:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseIntAsInvariant())
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseIntAsInvariant());

                case ExcelReaderSupportedTypes.Guid:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseGuidAsInvariant())
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseGuidAsInvariant());

                case ExcelReaderSupportedTypes.DateTime:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsDateTimeInvariant())
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsDateTimeInvariant());

                case ExcelReaderSupportedTypes.Version:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsVersion())
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsVersion());

                case ExcelReaderSupportedTypes.Array:
                    EventService.Publish(LogEvent.Error($"Attempted to read {wrapper.CurrentWorksheetName} sheet, row {rowIndex}, column {colIndex} as Array, which is impossible."));
                    throw new StructuralAnalysisFormatException("Array should never be the type to be read");

                case ExcelReaderSupportedTypes.Enumeration:
                    return !isArray
                        ? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value)
                        : TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value);
            }
        }

        /// <summary>
        /// A blank or whitespace-only cell counts as a successful read of null, so empty cells
        /// never produce format errors.
        /// </summary>
        private bool TryReadCellValueAsType<TValue>(out object result, IExcelWrapper wrapper, int rowIndex, int colIndex, Func<string, TValue> conversion)
        {
            var cellValue = wrapper.GetStringValue(rowIndex, colIndex);

            // If the cell doesn't have any value then we can leave early
            if (string.IsNullOrWhiteSpace(cellValue))
            {
                result = null;
                return true;
            }

            return TryParseCellValueAsType(out result, cellValue, conversion);
        }

        /// <summary>
        /// A conversion result of null means failure. The raw text is then returned in result so
        /// the caller can quote it in the invalid-format message.
        /// </summary>
        private bool TryParseCellValueAsType<TValue>(out object result, string cellValue, Func<string, TValue> conversion)
        {
            var converted = conversion(cellValue);

            if (converted != null)
            {
                result = converted;
                return true;
            }

            result = cellValue;
            return false;
        }

        /// <summary>
        /// Splits the cell on ';', trims each part and converts it, and a failed part stores
        /// default(TValue) in its slot. For example, "1; x ;3" gives the parts "1", "x" and "3"; if
        /// "x" fails, the result holds three slots with default in the middle and the method
        /// returns false. Unlike the single-value path, result on failure is this array rather than
        /// the raw text.
        /// </summary>
        private bool TryReadCellValueAsArrayOfType<TValue>(out object result, IExcelWrapper wrapper, int rowIndex, int colIndex, Func<string, TValue> conversion)
        {
            var cellValue = wrapper.GetStringValue(rowIndex, colIndex);

            // If the cell doesn't have any value then we can leave early
            if (string.IsNullOrWhiteSpace(cellValue))
            {
                result = null;
                return true;
            }

            var parsedValues = new List<TValue>();

            // ToArray forces every part through the conversion before All runs. All alone would
            // stop at the first failure and leave parsedValues shorter than the number of parts.
            var isParsed = cellValue.Split(';')
                .Select(party => party.Trim())
                .Select(part =>
                {
                    var parsed = TryParseCellValueAsType(out var value, part, conversion);
                    parsedValues.Add(parsed ? (TValue)value : default(TValue));
                    return parsed;
                })
                .ToArray()
                .All(parseSuccess => parseSuccess);

            result = parsedValues.ToArray();
            return isParsed;
        }

        /// <summary>
        /// On failure the error is recorded and the property is left unset. On success status gets
        /// a valid row status that is empty when IsEmptyValue holds, such as a blank cell read as
        /// null. An array result counts as non-empty, because IsEmptyValue treats only null, blank
        /// strings and Guid.Empty as empty.
        /// </summary>
        internal void ReadFixedColumn(IExcelModuleObject instance, List<ExcelValidationResult> validationErrors, RowStatus status, int rowIndex, int columnIndex, IPropertyInformation property, ExcelReaderSupportedTypes type, ReaderMetaData metaData)
        {
            if (!TryReadCellValue(out var value, metaData.ExcelWrapper, rowIndex, columnIndex, type))
            {
                AddInvalidFormatError(instance, validationErrors, status, property, value, metaData);
                return;
            }

            status.ModifyValues(new RowStatus(isValid: true, isEmpty: IsEmptyValue(value)));
            SetValue(instance, value, validationErrors, property, metaData);
        }

        /// <summary>
        /// Reads each configured column of the property into one array element, using the same read
        /// type for every column. The first cell that fails records an error and returns without
        /// setting the property, so later columns are not read.
        /// </summary>
        internal void ReadVariableColumn(IExcelModuleObject instance, List<ExcelValidationResult> validationErrors, RowStatus status, int rowIndex, IPropertyInformation property, ExcelReaderSupportedTypes type, ReaderMetaData metaData)
        {
            // One array element per column, in the order of the numbered headers, as the writers lay them out;
            // enum texts stay text until the enum reader maps them.
            var values = Array.CreateInstance(type == ExcelReaderSupportedTypes.Enumeration ? typeof(string) : property.PropertyType, property.Columns.Count);
            for (var index = 0; index < property.Columns.Count; index++)
            {
                if (!TryReadCellValue(out var value, metaData.ExcelWrapper, rowIndex, property.Columns[index].RowOrColumnIndex, type))
                {
                    AddInvalidFormatError(instance, validationErrors, status, property, value, metaData);
                    return;
                }

                values.SetValue(value, index);
            }

            // The row status is empty only when every read cell was blank, since blank cells are
            // stored as null.
            status.ModifyValues(new RowStatus(isValid: true, isEmpty: IsEmptyArray(values)));
            SetValue(instance, values, validationErrors, property, metaData);
        }

        /// <summary>
        /// The header is looked up for the file's unit system and source version, and the expected
        /// type is named from GetActualType of the property type. The row status is reported as
        /// invalid and non-empty.
        /// </summary>
        private void AddInvalidFormatError(IExcelModuleObject instance, List<ExcelValidationResult> validationErrors, RowStatus status, IPropertyInformation property, object value, ReaderMetaData metaData)
        {
            var header = property.Configuration.GetHeader(metaData.UnitSystem, metaData.SourceVersion);
            validationErrors.Add(new ExcelValidationResult(instance, new InvalidFormatErrorMessage(header, value, property.PropertyType.GetActualType().Name)));
            status.ModifyValues(new RowStatus(isValid: false, isEmpty: false));
        }

        /// <summary>
        /// When no reader matches, the value is stored unchanged. For array properties the exact
        /// lookup uses the array type itself, while the enum check uses the element type, so an
        /// enum array still goes to the Enum reader.
        /// </summary>
        private void SetValue(IExcelModuleObject instance, object value, List<ExcelValidationResult> validationErrors, IPropertyInformation property, ReaderMetaData metaData)
        {
            // The type readers mirror the type writers: an exact type first, then enums and flexible enums.
            var propertyType = property.Configuration.PropertyType;
            var elementType = (propertyType.IsArray ? propertyType.GetElementType() : propertyType).GetActualType();
            if (typeReaders.ContainsKey(propertyType))
            {
                value = typeReaders[propertyType].SetValueToRead(instance, value, metaData.UnitSystem, property.Configuration, validationErrors);
            }
            else if (elementType.IsEnum)
            {
                value = typeReaders[typeof(Enum)].SetValueToRead(instance, value, metaData.UnitSystem, property.Configuration, validationErrors);
            }
            else if (typeof(ExcelBaseFlexibleEnum).IsAssignableFrom(propertyType))
            {
                value = typeReaders[typeof(ExcelFlexibleEnum<>)].SetValueToRead(instance, value, metaData.UnitSystem, property.Configuration, validationErrors);
            }

            property.Configuration.SetPropertyValue(instance, value, metaData.UnitSystem, metaData.SourceVersion, metaData.TargetVersion);
        }

        /// <summary>
        /// Null or zero-length arrays are empty; otherwise every element must be null. Unlike
        /// IsEmptyValue, a blank string or a Guid.Empty element keeps the array non-empty.
        /// </summary>
        private bool IsEmptyArray(Array values)
        {
            var onlyNullValues = true;

            if (values == null || values.Length == 0)
                return true;

            foreach (var value in values)
                onlyNullValues = onlyNullValues && value == null;

            return onlyNullValues;
        }

        /// <summary>
        /// True when every property value read back from the object is empty. A variable-column
        /// property whose array is null is skipped and so counts as empty; otherwise its elements
        /// are checked one by one with IsEmptyValue. An object with no properties counts as empty.
        /// </summary>
        protected bool IsEmptyObject(IExcelModuleObject instance, WorksheetInformation info)
        {
            var onlyNullValues = true;

            foreach (var property in info.Properties)
            {
                var value = property.Configuration.GetPropertyValue(instance);

                if (!property.Configuration.IsVariableColumn)
                {
                    onlyNullValues = onlyNullValues && IsEmptyValue(value);
                }
                else
                {
                    if(value == null) continue;

                    var values = (Array)value;

                    foreach (var subValue in values)
                        onlyNullValues = onlyNullValues && IsEmptyValue(subValue);
                }
            }

            return onlyNullValues;
        }

        /// <summary>
        /// Only null, null or whitespace strings and Guid.Empty count as empty, so 0, a default
        /// DateTime or false are non-empty values.
        /// </summary>
        protected static bool IsEmptyValue(object value)
        {
            switch (value)
            {
                case string stringValue:
                    return string.IsNullOrWhiteSpace(value?.ToString());

                case Guid guidValue:
                    return guidValue == Guid.Empty;
            }

            return value == null;
        }
    }
}
