/*
 * Converts a cell value into an enum, or into an array of enums when the raw value is a
 * collection, using the injected string-to-enum mapper. Null or blank input yields null without
 * any error. When the mapper returns null for a non-nullable target, an Info-level validation
 * result is added and the null is still returned, so the property receives no value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Validation.Messages;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    /// <summary>
    /// Class that represents the ExcelEnumReader
    /// </summary>
    internal sealed class ExcelEnumTypeReader : IExcelTypeReader
    {
        private readonly IExcelStringToEnumMapper enumMapper;

        /// <summary>
        /// Constructs a new ExcelEnumReader class.
        /// </summary>
        /// <param name="enumMapper">The enum mapper that should be used for mapping the values</param>
        /// <exception cref="ArgumentNullException">enumMapper is null</exception>
        public ExcelEnumTypeReader(IExcelStringToEnumMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        public Type ExcelType => typeof(Enum);

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            if (rawValue == null)
            {
                return null;
            }

            // A collection is mapped element by element in ParseStringArray instead of being
            // turned into one string.
            if (rawValue.GetType().IsCollection())
            {
                return ParseStringArray(instance, (IEnumerable)rawValue, unitSystem, property, validationResults);
            }

            var strValue = rawValue?.ToString();
            if (string.IsNullOrWhiteSpace(strValue))
            {
                return null;
            }

            var result = enumMapper.StringToEnum(property.PropertyType, strValue);

            // A nullable target type accepts a null from the mapper silently; only a non-nullable
            // one reports the failure.
            if (!property.PropertyType.IsNullable() && result == null)
            {
                validationResults.Add(new ExcelValidationResult(instance as IExcelModuleObject, new ExcelValidationMessageBase(property.PropertyName, $"Unable to parse '{strValue}' as '{property.GetHeader(unitSystem)}' ({property.PropertyType.Name})", "ERR_ENUM_UNDEFINED"), ExcelValidationMessageSeverity.Info));
            }

            return result;
        }

        private object ParseStringArray(object instance, IEnumerable rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            // The element type is taken from the property type, so the property must be an array.
            // GetElementType returns null for a non-array type, and CreateInstance would then
            // throw.
            var type = property.PropertyType.GetElementType();
            var length = 0;
            // The sequence is walked twice, first only to count it, so the array length equals the
            // number of raw items, blanks included.
            foreach (var unused in rawValue)
            {
                length++;
            }

            var array = Array.CreateInstance(type, length);

            var i = 0;
            foreach (var rawItem in rawValue)
            {
                // A null or blank item leaves null in its slot and still advances the index, which
                // keeps the array positions aligned with the source items.
                if (rawItem is null || (rawItem is string item && string.IsNullOrWhiteSpace(item)))
                {
                    array.SetValue(null, i);
                    i++;
                    continue;
                }

                var result = enumMapper.StringToEnum(type.GetActualType(), rawItem.ToString());

                // A failed item gets a validation result and its slot is never written, and i
                // still advances afterwards. For example, items "A", "?", "B" with "?" unmapped
                // fill slots 0 and 2 and leave slot 1 untouched.
                if (!type.IsNullable() && result == null)
                {
                    validationResults.Add(new ExcelValidationResult(instance as IExcelModuleObject, new ExcelValidationMessageBase(property.PropertyName, $"Unable to parse '{rawItem}' as '{property.GetHeader(unitSystem)}' ({property.PropertyType.Name})", "ERR_ENUM_UNDEFINED"), ExcelValidationMessageSeverity.Info));
                }
                else
                {
                    array.SetValue(result, i);
                }

                i++;
            }

            return array;
        }
    }
}
