/*
 * Validates an Excel structural load group whose rules depend on LoadGroupType, which must be a
 * defined enum value. Load and Relation get different defaults, assignments or allowed values per
 * group type.
 */
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralLoadGroupValidator : ExcelBaseValidator<ExcelStructuralLoadGroup>
    {
        public ExcelStructuralLoadGroupValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.LoadGroupType).NotNull().IsInEnum();

            // Variable groups get Other as the default Load. Permanent and Seismic groups have
            // Load set to null.
            RuleFor(instance => instance.Load)
                .HasDefaultValueWhen(instance => instance.LoadGroupType == ExcelLoadGroupType.Variable, instance => instance.Load = ExcelLoad.Other)
                .PerformsActionWhen(
                    instance => instance.LoadGroupType == ExcelLoadGroupType.Permanent || instance.LoadGroupType == ExcelLoadGroupType.Seismic || instance.LoadGroupType == ExcelLoadGroupType.Seismic,
                    instance => instance.Load = null);

            // Relation must be a defined enum value. Seismic and Variable groups default to
            // Standard. Permanent groups allow only Standard or Together, and enumMapper is passed
            // along to that check.
            RuleFor(instance => instance.Relation)
                .IsInEnum()
                .HasDefaultValueWhen(
                    instance => instance.LoadGroupType == ExcelLoadGroupType.Seismic || instance.LoadGroupType == ExcelLoadGroupType.Variable,
                    instance => instance.Relation = ExcelRelation.Standard)
                .EnumIsAllowed(instance => instance.LoadGroupType == ExcelLoadGroupType.Permanent,
                    new[] { ExcelRelation.Standard, ExcelRelation.Together }, enumMapper);
        }
    }
}
