/*
 * Checks that every field of an Excel surface action distribution row is present, and that enum
 * fields hold defined values.
 */
using FluentValidation;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralSurfaceActionDistributionValidator : ExcelBaseValidator<ExcelStructuralSurfaceActionDistribution>
    {
        public ExcelStructuralSurfaceActionDistributionValidator()
        {
            // NotNull makes a missing value an error, and IsInEnum then rejects numbers outside
            // the enum.
            RuleFor(instance => instance.Type).NotNull().IsInEnum();
            RuleFor(instance => instance.Nodes).NotEmpty();
            RuleFor(instance => instance.Edges).NotEmpty().HasValidShapes();
            RuleFor(instance => instance.LCSAdjustmentLCS).NotNull().IsInEnum();
            // The three adjustment components only have to be present, and no range is checked.
            RuleFor(instance => instance.LCSAdjustmentX).NotNull();
            RuleFor(instance => instance.LCSAdjustmentY).NotNull();
            RuleFor(instance => instance.LCSAdjustmentZ).NotNull();
            RuleFor(instance => instance.DistributionTo).NotNull().IsInEnum();
        }
    }
}
