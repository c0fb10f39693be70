/*
 * Reads a cell into an ExcelFlexibleEnum of the property's enum type, keeping text that matches no
 * enum value instead of rejecting it. Null or blank input yields null. This reader never adds a
 * validation result.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    /// <summary>
    /// Class that represents the ExcelFlexibleEnumReader
    /// </summary>
    internal sealed class ExcelFlexibleEnumTypeReader : IExcelTypeReader
    {
        private readonly IExcelStringToEnumMapper enumMapper;

        /// <summary>
        /// Contructs a new ExcelFlexibleEnumReader class
        /// </summary>
        /// <param name="enumMapper">The enum mapper that should be used for mapping the values</param>
        /// <exception cref="ArgumentNullException">enumMapper is null</exception>
        public ExcelFlexibleEnumTypeReader(IExcelStringToEnumMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelFlexibleEnum<>);

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            if (rawValue == null || rawValue is string str && string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            // The property type must be a constructed generic such as ExcelFlexibleEnum<T>. Its
            // first type argument is the enum that the text is mapped to.
            var enumType = property.PropertyType.GetGenericArguments()[0];
            
            var result = enumMapper.StringToEnum(enumType, rawValue.ToString());

            // Activator picks the constructor that matches the argument. That argument is the
            // mapped enum value when the mapper succeeds, and otherwise the raw cell value itself.
            return result == null 
                ? Activator.CreateInstance(property.PropertyType, rawValue) 
                : Activator.CreateInstance(property.PropertyType, result);
        }
    }
}
