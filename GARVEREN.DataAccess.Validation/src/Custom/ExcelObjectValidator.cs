/*
 * Decides whether one Excel row object passes its FluentValidation rules and turns the failures
 * into an ExcelValidationResult. ValidateForExport and ValidateForImport both go through the
 * private Validate, which differ only in the IsExport flag. Validate looks up a validator and a
 * configuration for the object's runtime type, then passes the unit system, both versions, the
 * configuration and the flag to the rules as root context data. A null result means either no
 * validator exists for the type or the object passed.
 */
using System;
using System.Linq;
using FluentValidation;
using JetBrains.Annotations;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Validation.Interfaces;
using GARVEREN.DataAccess.Validation.Messages;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.Custom
{
    [UsedImplicitly]
    internal sealed class ExcelObjectValidator : IExcelObjectValidator
    {
        private readonly IValidatorFactory validatorFactory;
        private readonly IExcelObjectConfigurator configurator;

        public ExcelObjectValidator([NotNull] IValidatorFactory validatorFactory, [NotNull] IExcelObjectConfigurator configurator)
        {
            this.validatorFactory = Guard.IsNotNull(validatorFactory, nameof(validatorFactory));
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
        }

        /// <summary>
        /// Returns null in two cases, no registered validator or a valid object, so callers cannot
        /// tell these apart from the result alone.
        /// </summary>
        private ExcelValidationResult? Validate(IExcelModuleObject excelRowObject, ExcelSystemOfUnits unitSystem, Version targetVersion, Version sourceVersion, bool isExport)
        {
            Guard.IsNotNull(excelRowObject, nameof(excelRowObject));
            Guard.IsDefined(unitSystem, nameof(unitSystem));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));

            var validator = validatorFactory.GetValidator(excelRowObject.GetType());

            if (validator == null)
            {
                return null;
            }

            // The configuration is fetched only after a validator is found, so types without rules
            // never reach the configurator.
            var configuration = configurator.GetConfiguration(excelRowObject.GetType());

            // Rules read these values by the exact string keys below, so renaming a key silently
            // hides that value from every rule that uses it.
            var validationResult = validator.Validate(new ValidationContext<IExcelModuleObject>(excelRowObject)
            {
                RootContextData =
                {
                    { "ExcelSystemOfUnits", unitSystem },
                    { "TargetVersion", targetVersion },
                    { "SourceVersion", sourceVersion },
                    { "ObjectConfiguration", configuration },
                    { "IsExport", isExport }
                }
            });

            if (!validationResult.IsValid)
            {
                // Each failure keeps its property name, message and error code. The overall
                // severity is the smallest ExcelValidationMessageSeverity value among the
                // converted failures. This branch runs only when IsValid is false, which in
                // FluentValidation means Errors is non-empty, so Min has at least one element.
                return new ExcelValidationResult(excelRowObject, validationResult.Errors.Select(vm => new ExcelValidationMessageBase(vm.PropertyName, vm.ErrorMessage, vm.ErrorCode)).ToArray()
                    , validationResult.Errors.Select(failure => ConvertFluentValidationSeverity(failure.Severity)).Min());
            }

            return null;
        }

        public ExcelValidationResult? ValidateForExport(IExcelModuleObject excelRowObject, ExcelSystemOfUnits unitSystem, Version targetVersion, Version sourceVersion)
        {
            return Validate(excelRowObject, unitSystem, targetVersion, sourceVersion, true);
        }

        public ExcelValidationResult? ValidateForImport(IExcelModuleObject excelRowObject, ExcelSystemOfUnits unitSystem, Version targetVersion, Version sourceVersion)
        {
            return Validate(excelRowObject, unitSystem, targetVersion, sourceVersion, false);
        }

        /// <summary>
        /// Maps the three FluentValidation severities one-to-one. Any other value throws, which
        /// would abort the whole Validate call.
        /// </summary>
        private ExcelValidationMessageSeverity ConvertFluentValidationSeverity(Severity value)
        {
            switch (value)
            {
                case Severity.Error:
                    return ExcelValidationMessageSeverity.Error;
                case Severity.Warning:
                    return ExcelValidationMessageSeverity.Warning;
                case Severity.Info:
                    return ExcelValidationMessageSeverity.Info;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
