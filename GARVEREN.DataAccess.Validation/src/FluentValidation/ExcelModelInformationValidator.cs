/*
 * Checks an ExcelModelInformation and fills in fallback values for its fields. Before the rules
 * run, PreValidate gives records from source versions below 2.0.0 a NationalCode if they lack one.
 * The constructor then registers the rules. Identity, timestamp, coordinate-system and unit fields
 * each get a check plus an action that writes a fallback value. The two ignore lists must hold no
 * repeated entries. NationalCode is tied to version bounds and capped through the injected enum
 * mapper.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation
{
    using System;
    using System.Linq;
    using global::FluentValidation;
    using GARVEREN.DataAccess.Contracts;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Enums;

    internal sealed class ExcelModelInformationValidator : global::FluentValidation.AbstractValidator<ExcelModelInformation>
    {
        /// <summary>
        /// FluentValidation calls this before the rule set runs, so any value written here is what
        /// the rules see.
        /// </summary>
        protected override bool PreValidate(global::FluentValidation.ValidationContext<ExcelModelInformation> context, global::FluentValidation.Results.ValidationResult result)
        {
            // Only records whose source version is below 2.0.0 get the NationalCode backfill;
            // newer records keep a missing value, so it reaches the NotNull rule as null.
            if (context.GetSourceGarverenVersion() < new Version(2, 0, 0))
            {
                ExcelModelInformation instance = context.InstanceToValidate;
                if (!instance.NationalCode.HasValue)
                {
                    // The default of the enum is its zero member, which stands in for a
                    // NationalCode that records before 2.0.0 lack.
                    ExcelNationalCode resultNationalCode = default;
                    instance.NationalCode = resultNationalCode;
                }
            }

            // Returning true lets validation go on in every case; returning false would skip all
            // rules below.
            return true;
        }

        /// <summary>
        /// The enum mapper is used only by the NationalCode rule.
        /// </summary>
        public ExcelModelInformationValidator(IExcelEnumToStringMapper enumMapper)
        {
            this.RuleFor(instance => instance.Id)
                .HasDefaultValue(instance =>
                {
                    instance.Id = Guid.NewGuid();
                });

            this.RuleFor(instance => instance.Name)
                .HasDefaultValue(instance =>
                {
                    instance.Name = "Structural Analysis Model";
                });

            this.RuleFor(instance => instance.Created)
                .HasDefaultValue(instance =>
                {
                    instance.Created = DateTime.UtcNow;
                });

            // Created and LastUpdate each read DateTime.UtcNow on their own, so the two fallback
            // times can differ by a few ticks.
            this.RuleFor(instance => instance.LastUpdate)
                .HasDefaultValue(instance =>
                {
                    instance.LastUpdate = DateTime.UtcNow;
                });

            this.RuleFor(instance => instance.SourceApplication)
                .HasDefaultValue(instance =>
                {
                    instance.SourceApplication = "Unknown";
                });

            // IsInEnum rejects numeric values that match no defined member of the enum type.
            this.RuleFor(instance => instance.GlobalCoordinateSystem)
                .IsInEnum()
                .HasDefaultValue(instance =>
                {
                    instance.GlobalCoordinateSystem = ExcelGlobalCoordinateSystem.ZVertical;
                });

            this.RuleFor(instance => instance.LocalCoordinateSystem)
                .IsInEnum()
                .HasDefaultValue(instance =>
                {
                    instance.LocalCoordinateSystem = ExcelLocalCoordinateSystem.ZYX;
                });

            this.RuleFor(element => element.SystemOfUnits)
                .IsInEnum()
                .HasDefaultValue(instance =>
                {
                    instance.SystemOfUnits = ExcelSystemOfUnits.Metric;
                });

            // The When guard keeps the rule off null lists, where Distinct would throw. For [a, b,
            // a], Distinct gives 2 values against a Length of 3, so the rule fails.
            this.When(
                instance => instance.IgnoredObjects != null,
                () => this.RuleFor(instance => instance.IgnoredObjects)
                    .Must(value => value.Distinct().Count() == value.Length)
                    .WithMessage("Only one of each value may be provided"));

            this.When(
                instance => instance.IgnoredGroups != null,
                () => this.RuleFor(instance => instance.IgnoredGroups)
                    .Must(value => value.Distinct().Count() == value.Length)
                    .WithMessage("Only of of each value may be provided"));

            // The NationalCode chain combines NotNull, IsInEnum, version bounds at 2.0.0 and
            // 2.1.0, and a cap at SIA_26x that is checked through the mapper.
            this.RuleFor(instance => instance.NationalCode)
                .NotNull()
                .IsVersionedFrom(new Version(2, 0, 0))
                .IsInEnum()
                .IsVersionedFrom(new Version(2, 0, 0))
                .HighestEnumIsAllowed(ExcelNationalCode.SIA_26x, enumMapper)
                .IsVersionedTo(new Version(2, 1, 0));
        }
    }
}
