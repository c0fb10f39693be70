/*
 * Validates one free surface action read from an Excel sheet. PreValidate first overwrites
 * Validity and LocalZDirection when the source file is older than 2.3.0. The rules built in the
 * constructor then check enum fields and supply defaults, check how Q is filled for the chosen
 * Distribution, check fields gated by source version, and check the edge shapes and coordinate
 * arrays. Q's vertex indexes are 1-based positions in CoordinatesX, so Q and the coordinate arrays
 * are checked against each other.
 */
using System;
using FluentValidation;
using FluentValidation.Results;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads;

internal sealed class ExcelStructuralSurfaceActionFreeValidator : ExcelBaseValidator<ExcelStructuralSurfaceActionFree>
{
    /// <summary>
    /// Changes the instance before any rule runs, so the rules below see the overwritten values.
    /// Returning true lets validation go on.
    /// </summary>
    protected override bool PreValidate(ValidationContext<ExcelStructuralSurfaceActionFree> context, ValidationResult result)
    {
        // Validity and LocalZDirection are only checked for sources from 2.3.0 on, so older rows
        // get fixed values here instead. For example, a 2.2.0 source is below 2.3.0, so both
        // values are overwritten, while a 2.3.0 source keeps whatever the sheet held.
        if (context.GetSourceGarverenVersion() < new Version(2, 3, 0))
        {
            // Modify obsolete properties if necessary and make them not available for validation
            context.InstanceToValidate.Validity = ExcelValidity.All;
            context.InstanceToValidate.LocalZDirection = ExcelLocalZDirection.Positive;
        }

        return true;
    }

    /// <summary>
    /// The enumMapper is used only by the EnumIsAllowed check on CoordinateSystem.
    /// </summary>
    public ExcelStructuralSurfaceActionFreeValidator(IExcelEnumToStringMapper enumMapper)
    {
        // The lambda passed to HasDefaultValue is the setter that puts Z into Direction.
        RuleFor(instance => instance.Direction)
            .IsInEnum()
            .HasDefaultValue((instance) => instance.Direction = ExcelActionDirection.Z);

        // Unlike Direction and Distribution, Type gets no IsInEnum check here, only a default of
        // Standard.
        RuleFor(instance => instance.Type)
            .HasDefaultValue((instance) => instance.Type = ExcelActionLoadType.Standard);

        RuleFor(instance => instance.Distribution)
            .IsInEnum()
            .HasDefaultValue((instance) => instance.Distribution = ExcelSurfaceDistribution.Uniform);

        // A missing Q is reported here. The When block below stops every Q! access from running
        // against a null Q.
        RuleFor(instance => instance.Q)
            .NotNull();

        When(instance => instance.Q is not null, () =>
        {
            // A uniform load is one number, so only ValueFirst may be set and every index and
            // later value must be empty. All of these share one message.
            When(instance => instance.Distribution == ExcelSurfaceDistribution.Uniform, () =>
            {
                var message = "{PropertyName}: Only a single numerical value is allowed when 'Distribution' is 'Uniform'";

                RuleFor(instance => instance.Q!.ValueFirst)
                    .NotNull()
                    .WithMessage("{PropertyName}: A single numerical value is required when 'Distribution' is 'Uniform'");

                RuleFor(instance => instance.Q!.IndexFirst).Null().WithMessage(message);
                RuleFor(instance => instance.Q!.IndexSecond).Null().WithMessage(message);
                RuleFor(instance => instance.Q!.IndexThird).Null().WithMessage(message);
                RuleFor(instance => instance.Q!.ValueSecond).Null().WithMessage(message);
                RuleFor(instance => instance.Q!.ValueThird).Null().WithMessage(message);
            });

            // A load varying along X or Y needs exactly two 'C{index}:{value}' pairs. Each index
            // must lie between 1 and CoordinatesX.Length. For example, with four X coordinates, C0
            // and C5 fail while C1 to C4 pass.
            When(instance => instance.Distribution == ExcelSurfaceDistribution.DirectionX || instance.Distribution == ExcelSurfaceDistribution.DirectionY, () =>
            {
                // Each WithMessage replaces the message of the check just before it, so a missing
                // index, an index below 1 and an index that is too high each give their own text.
                RuleFor(instance => instance.Q!.IndexFirst)
                    .NotNull()
                    .WithMessage("{PropertyName}: An index for the first vertex is required. Expected format: 'C{index}'")
                    .GreaterThanOrEqualTo(1)
                    .WithMessage("{PropertyName}: Incorrect format. Invalid index on first vertex. Must be greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                    .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                    .WithMessage(instance => $"{{PropertyName}}: Incorrect format. Invalid index on first vertex. Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. 'C1', 'C2', ...)");

                // The value is checked separately from its index, so an index given without a
                // value is still reported.
                RuleFor(instance => instance.Q!.ValueFirst)
                    .NotNull()
                    .WithMessage("{PropertyName}: A numerical value for the first vertex is required when 'Distribution' is 'DirectionX' or 'DirectionY' Expected format: 'C{index}:{value}'");

                RuleFor(instance => instance.Q!.IndexSecond)
                    .NotNull()
                    .WithMessage("{PropertyName}: An index for the second vertex is required. Expected format: 'C{index}'")
                    .GreaterThanOrEqualTo(1)
                    .WithMessage("{PropertyName}: Incorrect format. Invalid index on second vertex. Must be greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                    .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                    .WithMessage(instance => $"{{PropertyName}}: Incorrect format. Invalid index on second vertex. Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. 'C1', 'C2', ...)");

                RuleFor(instance => instance.Q!.ValueSecond)
                    .NotNull()
                    .WithMessage("{PropertyName}: A numerical value for the second vertex is required when 'Distribution' is 'DirectionX' or 'DirectionY' Expected format: 'C{index}:{value}'");

                // A third vertex would turn this into the DirectionXY form, so its index and value
                // must both be absent.
                RuleFor(instance => instance.Q!.IndexThird)
                    .Null()
                    .WithMessage($"{{PropertyName}}: Incorrect format. Expected format: 'C{{index}}:{{value}};C{{index}}:{{value}}'");

                RuleFor(instance => instance.Q!.ValueThird)
                    .Null()
                    .WithMessage($"{{PropertyName}}: Incorrect format. Expected format: 'C{{index}}:{{value}};C{{index}}:{{value}}'");
            });

            // A load varying in both directions needs three vertices, each with an index in
            // 1..CoordinatesX.Length and a value.
            When(instance => instance.Distribution == ExcelSurfaceDistribution.DirectionXY, () =>
            {
                RuleFor(instance => instance.Q!.IndexFirst)
                    .NotNull()
                    .WithMessage("{PropertyName}: An index for the first vertex is required. Expected format: 'C{index}'")
                    .GreaterThanOrEqualTo(1)
                    .WithMessage("{PropertyName}: Incorrect format. Invalid index on first vertex. Must be greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                    .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                    .WithMessage(instance => $"{{PropertyName}}: Incorrect format. Invalid index on first vertex. Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. 'C1', 'C2', ...)");

                RuleFor(instance => instance.Q!.ValueFirst)
                    .NotNull()
                    .WithMessage("{PropertyName}: A numerical value for the first vertex is required when 'Distribution' is 'DirectionXY' Expected format: 'C{index}:{value}'");

                RuleFor(instance => instance.Q!.IndexSecond)
                    .NotNull()
                    .WithMessage("{PropertyName}: A index for the second vertex is required. Expected format: 'C{index}'")
                    .GreaterThanOrEqualTo(1)
                    .WithMessage("{PropertyName}: Incorrect format. Invalid index on second vertex. Must be greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                    .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                    .WithMessage(instance => $"{{PropertyName}}: Incorrect format. Invalid index on second vertex. Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. 'C1', 'C2', ...)");

                RuleFor(instance => instance.Q!.ValueSecond)
                    .NotNull()
                    .WithMessage("{PropertyName}: A numerical value for the second vertex is required when 'Distribution' is 'DirectionXY' Expected format: 'C{index}:{value}'");

                // The third index has the same range as the first two. With CoordinatesX of length
                // 3, C3 passes and C4 fails.
                RuleFor(instance => instance.Q!.IndexThird)
                    .NotNull()
                    .WithMessage("{PropertyName}: An index for the third vertex is required. Expected format: 'C{index}'")
                    .GreaterThanOrEqualTo(1)
                    .WithMessage("{PropertyName}: Incorrect format. Invalid index on third vertex. Must be greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                    .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                    .WithMessage(instance => $"{{PropertyName}}: Incorrect format. Invalid index on third vertex. Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. 'C1', 'C2', ...)");

                RuleFor(instance => instance.Q!.ValueThird)
                    .NotNull()
                    .WithMessage("{PropertyName}: A numerical value for the third vertex is required when 'Distribution' is 'DirectionXY' Expected format: 'C{index}:{value}'");
            });
        });

        // LoadCase only needs to be non-empty here.
        RuleFor(instance => instance.LoadCase)
            .NotEmpty();

        // ApplyConditionTo.AllValidators makes the version condition cover NotNull and IsInEnum as
        // well as the last check in the chain.
        RuleFor(instance => instance.Validity)
            .NotNull()
            .IsInEnum()
            .IsVersionedFrom(new Version(2, 3, 0), ApplyConditionTo.AllValidators);

        // ValidityFrom is needed only when Validity is FromTo. With Validity All it may be empty.
        // Like Validity, it is gated to sources from 2.3.0 on.
        RuleFor(instance => instance.ValidityFrom)
            .IsRequiredWhen(instance => instance.Validity == ExcelValidity.FromTo)
            .IsVersionedFrom(new Version(2, 3, 0), ApplyConditionTo.AllValidators);

        // ValidityTo follows the same rule as ValidityFrom, so a FromTo row must give both bounds.
        RuleFor(instance => instance.ValidityTo)
            .IsRequiredWhen(instance => instance.Validity == ExcelValidity.FromTo)
            .IsVersionedFrom(new Version(2, 3, 0), ApplyConditionTo.AllValidators);

        // For sources older than 2.3.0, PreValidate has already set this to Positive.
        RuleFor(instance => instance.LocalZDirection)
            .NotNull()
            .IsInEnum()
            .IsVersionedFrom(new Version(2, 3, 0), ApplyConditionTo.AllValidators);

        // Two version-gated checks are chained here. Up to 2.2.0, the value must be Global or
        // Local, matched through enumMapper. From 2.3.0, it must be a defined enum value. A
        // missing value defaults to Global.
        RuleFor(instance => instance.CoordinateSystem)
            .EnumIsAllowed(new[] { ExcelFreeLoadCoordinateSystem.Global, ExcelFreeLoadCoordinateSystem.Local }, enumMapper)
            .IsVersionedTo(new Version(2, 2, 0))
            .IsInEnum()
            .IsVersionedFrom(new Version(2, 3, 0))
            .HasDefaultValue((instance) => instance.CoordinateSystem = ExcelFreeLoadCoordinateSystem.Global);

        // A missing Location defaults to Length.
        RuleFor(instance => instance.Location)
            .IsInEnum()
            .HasDefaultValue((instance) => instance.Location = ExcelLocation.Length);

        // EdgeShapes must be present and pass the shape check.
        RuleFor(instance => instance.EdgeShapes)
            .NotEmpty()
            .HasValidShapes();

        // The length of CoordinatesX is the upper bound used for every Q index above.
        RuleFor(instance => instance.CoordinatesX)
            .NotEmpty();

        RuleFor(instance => instance.CoordinatesY)
            .NotEmpty();

        RuleFor(instance => instance.CoordinatesZ)
            .NotEmpty();

        // This rule is attached to the whole instance, so the node check can compare CoordinatesX,
        // CoordinatesY and CoordinatesZ together rather than one property at a time.
        RuleFor(instance => instance)
            .HasValidCoordinateNodes();
    }
}
