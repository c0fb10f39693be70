/*
 * Supplies the fluent rule-builder extensions that the Excel validators chain onto their RuleFor
 * calls, plus helpers that read shared state from the validation context. Most extensions wrap a
 * custom property validator in SetValidator, and several overloads forward to a fuller one with an
 * always-true condition or a default ApplyConditionTo. Version gating and configuration-based
 * display names read RootContextData, so the caller must store SourceVersion, TargetVersion,
 * IsExport, ObjectConfiguration and ExcelSystemOfUnits there before validating. Display names come
 * either from the object configuration's headers or from splitting a member name at case changes.
 */
using FluentValidation;
using FluentValidation.Internal;
using FluentValidation.Results;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Validation.FluentValidation.Custom;
using GARVEREN.DataAccess.Validation.FluentValidation.SubItemValidators;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace GARVEREN.DataAccess.Validation.FluentValidation
{
    internal static class FluentValidationExtensions
    {
        /// <summary>
        /// Overload with no condition: it forwards an always-true condition, so the allowed-value
        /// check applies to every instance.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> EnumIsAllowed<TObject, TValue, TEnum>(this IRuleBuilder<TObject, TValue> builder,
                                                                                                 IEnumerable<TEnum> allowedEnumValues,
                                                                                                 IExcelEnumToStringMapper enumMapper)
            where TEnum : struct, Enum
            => builder.EnumIsAllowed(condition: _ => true, allowedEnumValues, enumMapper);

        public static IRuleBuilderOptions<TObject, TValue> EnumIsAllowed<TObject, TValue, TEnum>(this IRuleBuilder<TObject, TValue> builder,
                                                                                                 Func<TObject, bool> condition,
                                                                                                 IEnumerable<TEnum> allowedEnumValues,
                                                                                                 IExcelEnumToStringMapper enumMapper)
            where TEnum : struct, Enum
            => builder.SetValidator(new EnumIsAllowedValidator<TObject, TValue, TEnum>(condition, allowedEnumValues, enumMapper));

        /// <summary>
        /// Allows every TEnum member whose numeric value is at most that of maximumAllowed,
        /// compared by value rather than by declaration order; for members with values 0, 1, 2 and
        /// 3 and a maximum of 2, the allowed set is 0, 1 and 2. Because it extends
        /// IRuleBuilderOptions, it is chained after another rule rather than started straight from
        /// RuleFor.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> HighestEnumIsAllowed<TObject, TValue, TEnum>(this IRuleBuilderOptions<TObject, TValue> builder,
                                                                                                        TEnum maximumAllowed,
                                                                                                        IExcelEnumToStringMapper enumMapper)
            where TEnum : struct, Enum
        {
            var maxAllowed = Convert.ToInt32(maximumAllowed);
            var allowedValues = Enum.GetValues(typeof(TEnum))
                                    .Cast<int>()
                                    .Where(enumValue => enumValue <= maxAllowed)
                                    .Cast<TEnum>()
                                    .ToArray();
            return builder.EnumIsAllowed(_ => true, allowedValues, enumMapper);
        }

        public static IRuleBuilderOptions<TObject, TValue> IsRequiredWhen<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder,
                                                                                           Func<TObject, bool> condition)
            => builder.SetValidator(new RequiredWhenGenericValidator<TObject, TValue>(condition));

        public static IRuleBuilderOptions<TObject, TValue> HasDefaultValueWhen<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder,
                                                                                                Func<TObject, bool> condition,
                                                                                                Action<TObject> action)
            => builder.SetValidator(new HasDefaultValueWhenValidator<TObject, TValue>(condition, action));

        /// <summary>
        /// Unconditional form of HasDefaultValueWhen; the action receives the whole instance, so it
        /// can assign the default to the validated property.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> HasDefaultValue<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder,
                                                                                            Action<TObject> action)
            => builder.HasDefaultValueWhen(_ => true, action);

        public static IRuleBuilderOptions<TObject, TValue> PerformsActionWhen<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder,
                                                                                               Func<TObject, bool> condition,
                                                                                               Action<TObject> action)
            => builder.SetValidator(new WhenConditionPerformActionValidator<TObject, TValue>(condition, action));

        public static IRuleBuilderOptions<TObject, TValue> IsColor<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder)
            => builder.SetValidator(new ColorFormatValidator<TObject, TValue>());

        public static IRuleBuilderOptions<TObject, ExcelCurveShape[]>HasValidShapes<TObject>(this IRuleBuilder<TObject, ExcelCurveShape[]> builder) 
            => builder.SetValidator(new CurveShapesValidator<TObject, ExcelCurveShape[]>());

        public static IRuleBuilderOptions<TObject, TObject> HasValidCoordinateNodes<TObject>(this IRuleBuilder<TObject, TObject> builder)
            where TObject : Models.Interfaces.IExcelHasNodeCoordinates 
            => builder.SetValidator(new HasCoordinateNodesValidator<TObject, TObject>());

        public static IRuleBuilderOptions<TObject, TValue> IsInRange<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder, double lowerBound, double upperBound)
            => builder.SetValidator(new IsInRangeValidator<TObject, TValue>(lowerBound, upperBound));

        public static IRuleBuilderOptions<TObject, TValue> IsInRange<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder, Func<TObject, bool> condition, double lowerBound, double upperBound)
            => builder.SetValidator(new IsInRangeValidator<TObject, TValue>(condition, lowerBound, upperBound));

        public static IRuleBuilderOptions<TObject, TValue> CannotHaveValueWhen<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder, Func<TObject, bool> condition)
            => builder.SetValidator(new CannotHaveValueWhenValidator<TObject, TValue>(condition));

        public static IRuleBuilderOptions<ExcelStructuralSurfaceMember, ExcelMemberThickness> HasValidMemberThicknessDefinition(this IRuleBuilder<ExcelStructuralSurfaceMember, ExcelMemberThickness> builder)
            => builder.SetValidator(new HasValidMemberThicknessDefinitionValidator());

        /// <summary>
        /// Gates the rule to versions from minimumVersion up to the last entry of
        /// ExcelConstants.SupportedGarverenVersions; IsVersionedTo mirrors this with the first
        /// entry as the lower bound. Both default to applying the condition to all validators in
        /// the rule.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> IsVersionedFrom<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder, Version minimumVersion)
            => builder.IsVersionedFrom(minimumVersion, ApplyConditionTo.AllValidators);

        public static IRuleBuilderOptions<TObject, TValue> IsVersionedFrom<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder, Version minimumVersion, ApplyConditionTo applyTo)
            => builder.IsVersioned(minimumVersion, ExcelConstants.SupportedGarverenVersions.Last(), applyTo);

        public static IRuleBuilderOptions<TObject, TValue> IsVersionedTo<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder, Version maximumVersion)
            => builder.IsVersionedTo(maximumVersion, ApplyConditionTo.AllValidators);

        public static IRuleBuilderOptions<TObject, TValue> IsVersionedTo<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder, Version maximumVersion, ApplyConditionTo applyTo)
            => builder.IsVersioned(ExcelConstants.SupportedGarverenVersions.First(), maximumVersion, applyTo);

        public static IRuleBuilderOptions<TObject, TValue> IsVersioned<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder, Version minimumVersion, Version maximumVersion)
            => builder.IsVersioned(minimumVersion, maximumVersion, ApplyConditionTo.AllValidators);

        /// <summary>
        /// Attaches a When condition evaluated per instance with both bounds inclusive: with
        /// minimum 2.0 and maximum 3.1, versions 2.0 and 3.1 run the validators and 3.2 skips them.
        /// AllValidators covers every validator chained before this call in the rule,
        /// CurrentValidator only the one just before it.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> IsVersioned<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder, Version minimumVersion, Version maximumVersion, ApplyConditionTo applyTo)
            => builder.When((instance, context) =>
            {
                // Export validation compares against the version the data comes from, any other
                // run against the version being produced, so the same rule can switch on or off
                // depending on direction.
                var version = IsExportValidation(context) ? GetSourceGarverenVersion(context) : GetTargetGarverenVersion(context);
                return minimumVersion <= version && version <= maximumVersion;
            }, applyTo);

        /// <summary>
        /// These casts assume the caller stored the key with a value of the matching type; a
        /// missing key or a value of another type throws instead of yielding a default.
        /// </summary>
        public static Version GetSourceGarverenVersion<TObject>(this ValidationContext<TObject> context)
            => (Version)context.RootContextData["SourceVersion"];

        public static Version GetTargetGarverenVersion<TObject>(this ValidationContext<TObject> context)
            => (Version)context.RootContextData["TargetVersion"];

        public static bool IsExportValidation<TObject>(this ValidationContext<TObject> context)
            => (bool)context.RootContextData["IsExport"];

        /// <summary>
        /// Replaces the rule's display name with a header from the object configuration, computed
        /// per validation context so the units and version of that run are used.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> WithNameFromConfiguration<TObject, TValue>(this IRuleBuilderOptions<TObject, TValue> builder)
            => builder.Configure(rule =>
                {
                    rule.SetDisplayName(validationContext =>
                    {
                        var objectConfiguration = (IExcelObjectConfiguration)validationContext.RootContextData["ObjectConfiguration"];
                        // The header is built for the version stored under SourceVersion and the
                        // system of units stored for the run.
                        var targetVersion = (Version)validationContext.RootContextData["SourceVersion"];
                        var excelSystemOfUnits = (ExcelSystemOfUnits)validationContext.RootContextData["ExcelSystemOfUnits"];
                        // Matches the configured property whose PropertyExpression equals the
                        // rule's expression body rendered as a path string; only the first match
                        // is used.
                        var property = objectConfiguration.Properties.FirstOrDefault(property => property.PropertyExpression == rule.Expression.Body.GetExpressionPathAsString());
                        // Properties without a configuration entry keep the context's own display
                        // name.
                        if (property is null)
                        {
                            return validationContext.DisplayName;
                        }
                        return property.GetHeader(excelSystemOfUnits, targetVersion);
                    });
                });

        /// <summary>
        /// Uses only the final member's name, so for x =&gt; x.Section.Name the result comes from
        /// Name alone.
        /// </summary>
        public static string GetDefaultDisplayName<TObject, TValue>(this Expression<Func<TObject, TValue>> expression)
        {
            var propertyName = expression.GetMember().Name;
            var displayName = SplitPascalCase(propertyName);
            return displayName;
        }

        /// <summary>
        /// Inserts a space before an uppercase letter that follows a non-uppercase one or is
        /// followed by one, keeping runs of capitals together, then trims: MaxForce becomes Max
        /// Force and XMLValue becomes XML Value. Null or empty input comes back unchanged.
        /// </summary>
        private static string SplitPascalCase(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            var builder = new StringBuilder(input.Length + 5);
            
            for (var i = 0; i < input.Length; i++)
            {
                var character = input[i];
                if (char.IsUpper(character))
                {
                    // Despite their names, these flags are true when the neighbouring character is
                    // not uppercase. The preceding-character check applies only from the third
                    // character on, so in aB no space is added before B.
                    var isPreviousUpper = i > 1 && !char.IsUpper(input[i - 1]);
                    var isNextUpper = i + 1 < input.Length && !char.IsUpper(input[i + 1]);
                    if (isPreviousUpper || isNextUpper)
                    {
                        builder.Append(' ');
                    }
                }

                // A dot directly before an uppercase letter is dropped and that letter then gets
                // its space, so Section.Name becomes Section Name; other dots are kept.
                var isPointAndNextUpper = '.'.Equals(character) && i + 1 != input.Length && char.IsUpper(input[i+1]);
                if (!isPointAndNextUpper)
                {
                    builder.Append(character);
                }
            }
            // Trim removes the space added before a leading capital.
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Builds the failure directly so an error code can be set alongside the message.
        /// </summary>
        public static void AddFailure<TObject>(this ValidationContext<TObject> context, string propertyName, string errorMessage, string errorCode)
            => context.AddFailure(new ValidationFailure(propertyName, errorMessage)
            {
                ErrorCode = errorCode,
            });

        /// <summary>
        /// Throws StructuralAnalysisFormatException wrapping an ArgumentException when the stored
        /// configuration is null or not an IExcelObjectConfiguration, rather than returning null.
        /// </summary>
        public static IExcelObjectConfiguration GetObjectConfiguration<TObject>(this ValidationContext<TObject> context)
        {
            if (context.RootContextData["ObjectConfiguration"] is not IExcelObjectConfiguration objectConfiguration)
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"The validation context for an object of type {typeof(TObject).Name} did not contain a configuration."));
            }
            return objectConfiguration;
        }

        /// <summary>
        /// otherValue is an expression over the same instance, handed to
        /// HasDifferentPositionThanValidator together with the validated property.
        /// </summary>
        public static IRuleBuilderOptions<TObject, TValue> HasDifferentPositionThan<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder, Expression<Func<TObject, object>> otherValue)
            => builder.SetValidator(new HasDifferentPositionThanValidator<TObject, TValue>(otherValue));
    }
}
