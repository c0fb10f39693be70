/*
 * Validates a surface action row and fills in defaults for older input. Before any rule runs,
 * PreValidate back-fills a missing ForceAction for sources older than 1.0.9, so the ForceAction
 * check and the reference rules that depend on it see a value. The constructor rules then default
 * Direction, Type, CoordinateSystem and Location, constrain coordinate system and location against
 * each other, and require the member, region or distribution reference that matches the chosen
 * ForceAction.
 */
using System;
using FluentValidation;
using FluentValidation.Results;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralSurfaceActionValidator
        : ExcelBaseValidator<ExcelStructuralSurfaceAction>
    {
        #region Methods

        /// <summary>
        /// Runs ahead of the rules on the same instance and changes it in place; returning true
        /// lets the rules run afterwards.
        /// </summary>
        protected override bool PreValidate(ValidationContext<ExcelStructuralSurfaceAction> context,
            ValidationResult result)
        {
            var formatVersion = context.GetSourceGarverenVersion();
            // ForceAction is inferred only when it is null and the source is older than 1.0.9: a
            // blank region reference (null, empty or whitespace) gives On2DMember, anything else
            // gives On2DMemberRegion. For example, version 1.0.8 with region reference "R1" yields
            // On2DMemberRegion, which then makes Member2DRegionReference required.
            if (context.InstanceToValidate.ForceAction == null &&
                formatVersion < new Version(1, 0, 9))
            {
                // En GARVEREN 1.0.9 se añade la obligatoriedad de especificar el tipo de acción en superficie
                context.InstanceToValidate.ForceAction =
                    string.IsNullOrWhiteSpace(context.InstanceToValidate.Member2DRegionReference)
                        ? ExcelSurfaceForceAction.On2DMember
                        : ExcelSurfaceForceAction.On2DMemberRegion;
            }

            return true;
        }

        #endregion

        public ExcelStructuralSurfaceActionValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.Direction)
                .HasDefaultValue(instance => instance.Direction = ExcelActionDirection.Z);

            RuleFor(instance => instance.Type)
                .HasDefaultValue(instance => instance.Type = ExcelActionLoadType.Standard);

            RuleFor(instance => instance.ForceAction)
                .NotNull()
                .IsVersionedFrom(new Version(1, 0, 9));

            RuleFor(instance => instance.Value)
                .NotNull();
            RuleFor(instance => instance.LoadCase)
                .NotEmpty();

            // Together with the Location rules below, the allowed sets passed here tie Projection
            // to Local coordinates, while Global is paired only with Length.
            RuleFor(instance => instance.CoordinateSystem)
                .HasDefaultValue(instance => instance.CoordinateSystem = ExcelCoordinateSystem.Local)
                .EnumIsAllowed(instance => instance.Location == ExcelLocation.Projection,
                    new[] {ExcelCoordinateSystem.Local}, enumMapper);

            RuleFor(instance => instance.Location)
                .HasDefaultValue(instance => instance.Location = ExcelLocation.Length)
                .EnumIsAllowed(instance => instance.CoordinateSystem == ExcelCoordinateSystem.Global,
                    new[] {ExcelLocation.Length}, enumMapper)
                .EnumIsAllowed(instance => instance.CoordinateSystem == ExcelCoordinateSystem.Local,
                    new[] {ExcelLocation.Length, ExcelLocation.Projection}, enumMapper);

            RuleFor(instance => instance.Member2DReference)
                .IsRequiredWhen(instance => instance.ForceAction == ExcelSurfaceForceAction.On2DMember);
            RuleFor(instance => instance.Member2DRegionReference)
                .IsRequiredWhen(instance => instance.ForceAction == ExcelSurfaceForceAction.On2DMemberRegion);
            RuleFor(instance => instance.Member2DDistributionReference)
                .IsRequiredWhen(instance => instance.ForceAction == ExcelSurfaceForceAction.On2DMemberDistribution);
        }
    }
}
