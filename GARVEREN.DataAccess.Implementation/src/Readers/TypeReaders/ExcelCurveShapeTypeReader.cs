using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Validation.Messages;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    /// <summary>
    /// Class that represents the ExcelCurveShapeReader
    /// </summary>
    internal sealed class ExcelCurveShapeTypeReader : IExcelTypeReader
    {
        private readonly IExcelStringToEnumMapper enumMapper;

        /// <summary>
        /// Constructs a new ExcelCurveShapeReader class
        /// </summary>
        /// <param name="enumMapper">The enum mapper that should be used for mapping the values</param>
        /// <exception cref="ArgumentNullException">enumMapper is null</exception>
        public ExcelCurveShapeTypeReader(IExcelStringToEnumMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelCurveShape[]);

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            // Empty or whitespace cells give null, not an empty array.
            if (rawValue == null || rawValue is string str && string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            var value = rawValue as string;

            var results = new List<ExcelCurveShape>();

            // Both ';' and '-' separate tokens, so "line;multi-3" becomes the tokens "line",
            // "multi", "3".
            var parts = value.Split(';').SelectMany(part => part.Trim().Split('-')).ToArray();

            for (var i = 0; i < parts.Length; i++)
            {
                var part = parts[i];

                var shape = enumMapper.StringToEnum<ExcelCurveGeometricalShape?>(part);

                if (!shape.HasValue)
                {
                    validationResults.Add(new ExcelValidationResult((IExcelModuleObject)instance, new ExcelValidationMessageBase(property.PropertyName, $"Failed to parse '{part}' as geometrical shape.", "EnumIsDefinedValidator"), ExcelValidationMessageSeverity.Info));
                    // Parsing stops at the first unknown token and returns the shapes read so far,
                    // so a partial array can reach the object.
                    return results.ToArray();
                }

                // A multi token consumes the next token as its count, so the loop skips it; a count
                // that is absent or not a number stops parsing as an unknown token does.
                var count = 0;
                if (shape == ExcelCurveGeometricalShape.Spline && (++i >= parts.Length || !int.TryParse(parts[i], out count)))
                {
                    validationResults.Add(new ExcelValidationResult((IExcelModuleObject)instance, new ExcelValidationMessageBase(property.PropertyName, $"Failed to parse the number of nodes of '{part}'.", nameof(InvalidFormatErrorMessage)), ExcelValidationMessageSeverity.Info));
                    return results.ToArray();
                }

                var item = ((shape == ExcelCurveGeometricalShape.Spline)
                    ? new ExcelCurveShape(new int?(count))
                    : new ExcelCurveShape(shape));

                results.Add(item);
            }

            return results.ToArray();
        }
    }
}
