/*
 * Registers FluentValidation rules on an ExcelBaseValidator for objects that carry a constraint
 * type, a stiffness and, in one overload, a resistance for each translation and rotation axis X, Y
 * and Z. ValidateConstraintType limits the six type properties to allowed sets looked up for the
 * object type, with Free handed to HasDefaultValue. ValidateConstraints makes each stiffness
 * required when its axis type is in a stiffness-requiring set, and otherwise resets it to default.
 * The five-type-argument overload first registers those stiffness rules, then adds the same
 * required-or-reset pattern for resistance, keyed on NonLinear. The methods only add rules to the
 * validator; nothing is checked until that validator runs.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation
{
    using System.Linq;

    using FluentValidation;

    using GARVEREN.DataAccess.Contracts;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Extensions;
    using GARVEREN.DataAccess.Models.Interfaces;

    /// <summary>
    /// Extension methods on <see cref="ExcelBaseValidator{TExcelObject}"/> to perform validations on
    /// instances of <see cref="ExcelObjectBase"/> with implementations of
    /// <see cref="IExcelHasTranslationConstraints{TTranslation}"/>
    /// or <see cref="IExcelHasRotationConstraints{TRotation}"/>.
    /// </summary>
    internal static class ExcelConstraintValidatorExtensions
    {
        /// <summary>
        /// Validates the constraints of a generic type that implements
        /// <see cref="IExcelHasTranslationConstraints{TTranslation}"/>
        /// and <see cref="IExcelHasRotationConstraints{TRotation}"/>.
        /// </summary>
        /// <param name="validator">The <see cref="ExcelBaseValidator{TExcelObject}"/>.</param>
        /// <param name="enumMapper">The enum mapper.</param>
        /// <typeparam name="TExcelObject">The type of excel object.</typeparam>
        /// <typeparam name="TTranslation">The type for Translation.</typeparam>
        /// <typeparam name="TRotation">The type for Rotation.</typeparam>
        public static void ValidateConstraintType<TExcelObject, TTranslation, TRotation>(
            this ExcelBaseValidator<TExcelObject> validator,
            IExcelEnumToStringMapper enumMapper)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslation>, IExcelHasRotationConstraints<TRotation>
        {
            // The allowed set depends on TExcelObject, so different object types can permit
            // different translation constraint types. It is computed once here, captured by the
            // three translation rules below and reused on every validation run.
            var excelConstraintTypesForTranslationConstraint =
                ExcelConstraintTypeEnumExtensions.GetAllowedTranslationConstraintsForType<TExcelObject>();

            // Each axis rule is chained in the same order: allowed-value check, a default action
            // that sets the type to Free, then the configured display name. The three translation
            // axes share one allowed set, so changing that set affects X, Y and Z together.
            validator
                .RuleFor(instance => instance.TranslationXType)
                .EnumIsAllowed(excelConstraintTypesForTranslationConstraint, enumMapper)
                .HasDefaultValue(instance => instance.TranslationXType = ExcelConstraintType.Free)
                .WithNameFromConfiguration();

            // Same rule for the Y axis; it differs from the X rule only in the property read and
            // assigned.
            validator
                .RuleFor(instance => instance.TranslationYType)
                .EnumIsAllowed(excelConstraintTypesForTranslationConstraint, enumMapper)
                .HasDefaultValue(instance => instance.TranslationYType = ExcelConstraintType.Free)
                .WithNameFromConfiguration();

            // Same rule for the Z axis, against the same translation allowed set.
            validator
                .RuleFor(instance => instance.TranslationZType)
                .EnumIsAllowed(excelConstraintTypesForTranslationConstraint, enumMapper)
                .HasDefaultValue(instance => instance.TranslationZType = ExcelConstraintType.Free)
                .WithNameFromConfiguration();

            // Rotation axes use a separate allowed set, also looked up for TExcelObject, so a type
            // can permit a constraint type for rotation but not for translation, or the reverse.
            var excelConstraintTypesForRotationConstraint =
                ExcelConstraintTypeEnumExtensions.GetAllowedRotationConstraintsForType<TExcelObject>();

            // Rotation X rule, chained like the translation rules but checked against the rotation
            // allowed set.
            validator
                .RuleFor(instance => instance.RotationXType)
                .EnumIsAllowed(excelConstraintTypesForRotationConstraint, enumMapper)
                .HasDefaultValue(instance => instance.RotationXType = ExcelConstraintType.Free)
                .WithNameFromConfiguration();

            // Rotation Y rule, identical in shape to rotation X.
            validator
                .RuleFor(instance => instance.RotationYType)
                .EnumIsAllowed(excelConstraintTypesForRotationConstraint, enumMapper)
                .HasDefaultValue(instance => instance.RotationYType = ExcelConstraintType.Free)
                .WithNameFromConfiguration();

            // Rotation Z rule, the last of the six type rules.
            validator
                .RuleFor(instance => instance.RotationZType)
                .EnumIsAllowed(excelConstraintTypesForRotationConstraint, enumMapper)
                .HasDefaultValue(instance => instance.RotationZType = ExcelConstraintType.Free)
                .WithNameFromConfiguration();
        }

        /// <summary>
        /// Validates the constraints of a generic type that implements
        /// <see cref="IExcelHasTranslationConstraints{TTranslation}"/>
        /// and <see cref="IExcelHasRotationConstraints{TRotation}"/>.
        /// </summary>
        /// <param name="validator">The <see cref="ExcelBaseValidator{TExcelObject}"/>.</param>
        /// <typeparam name="TExcelObject">The type of excel object.</typeparam>
        /// <typeparam name="TTranslation">The type for Translation.</typeparam>
        /// <typeparam name="TRotation">The type for Rotation.</typeparam>
        public static void ValidateConstraints<TExcelObject, TTranslation, TRotation>(
            this ExcelBaseValidator<TExcelObject> validator)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslation>, IExcelHasRotationConstraints<TRotation>
        {
            // These sets do not depend on TExcelObject, unlike the allowed sets in
            // ValidateConstraintType. Both are captured by the rule lambdas below and are read
            // again on each validation run.
            var constraintTypesThatRequireTranslationStiffness = ExcelConstraintTypeEnumExtensions.GetTranslationConstraintTypesThatRequireStiffness();
            // Rotation has its own stiffness-requiring set, separate from the translation one, so
            // the same constraint type may need stiffness on one kind of axis and not the other.
            var constraintTypesThatRequireRotationStiffness = ExcelConstraintTypeEnumExtensions.GetRotationConstraintTypesThatRequireStiffness();

            // The required condition and the reset condition are exact complements, so each
            // stiffness is either required or reset to default, never both and never neither. A
            // null type counts as Free, the value ValidateConstraintType supplies as the default.
            // For example, a null TranslationXType is judged as Free: if Free is in the set,
            // stiffness is required; if not, it is reset.
            validator.RuleFor(model => model.TranslationXStiffness)
                .IsRequiredWhen(
                    instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationXType ?? ExcelConstraintType.Free))
                .PerformsActionWhen(
                    instance => !constraintTypesThatRequireTranslationStiffness.Contains(
                        instance.TranslationXType ?? ExcelConstraintType.Free),
                    instance => instance.TranslationXStiffness = default)
                .WithNameFromConfiguration();

            // Y-axis stiffness, following the same required-or-reset rule as X against the
            // translation set.
            validator.RuleFor(model => model.TranslationYStiffness)
                .IsRequiredWhen(
                    instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationYType ?? ExcelConstraintType.Free))
                .PerformsActionWhen(
                    instance => !constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationYType ?? ExcelConstraintType.Free),
                    instance => instance.TranslationYStiffness = default)
                .WithNameFromConfiguration();

            // Z-axis stiffness, following the same rule against the translation set.
            validator.RuleFor(model => model.TranslationZStiffness)
                .IsRequiredWhen(
                    instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationZType ?? ExcelConstraintType.Free))
                .PerformsActionWhen(
                    instance => !constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationZType ?? ExcelConstraintType.Free),
                    instance => instance.TranslationZStiffness = default)
                .WithNameFromConfiguration();

            // Rotation stiffness checks the rotation set rather than the translation one; a null
            // RotationXType is again treated as Free.
            validator.RuleFor(model => model.RotationXStiffness)
                .IsRequiredWhen(
                    instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationXType ?? ExcelConstraintType.Free))
                .PerformsActionWhen(
                    instance => !constraintTypesThatRequireRotationStiffness.Contains(instance.RotationXType ?? ExcelConstraintType.Free),
                    instance => instance.RotationXStiffness = default)
                .WithNameFromConfiguration();

            // Rotation Y stiffness, same pattern as rotation X.
            validator.RuleFor(model => model.RotationYStiffness)
                .IsRequiredWhen(
                    instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationYType ?? ExcelConstraintType.Free))
                .PerformsActionWhen(
                    instance => !constraintTypesThatRequireRotationStiffness.Contains(instance.RotationYType ?? ExcelConstraintType.Free),
                    instance => instance.RotationYStiffness = default)
                .WithNameFromConfiguration();

            // Rotation Z stiffness, same pattern as rotation X.
            validator.RuleFor(model => model.RotationZStiffness)
                .IsRequiredWhen(
                    instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationZType ?? ExcelConstraintType.Free))
                .PerformsActionWhen(
                    instance => !constraintTypesThatRequireRotationStiffness.Contains(instance.RotationZType ?? ExcelConstraintType.Free),
                    instance => instance.RotationZStiffness = default)
                .WithNameFromConfiguration();
        }

        /// <summary>
        /// Validates the constraints of a generic type that implements
        /// <see cref="IExcelHasTranslationConstraints{TTranslation}"/>
        /// and <see cref="IExcelHasRotationConstraints{TRotation}"/>.
        /// </summary>
        /// <param name="validator">The <see cref="ExcelBaseValidator{TExcelObject}"/>.</param>
        /// <typeparam name="TExcelObject">The type of excel object.</typeparam>
        /// <typeparam name="TTranslationStiffness">The type for Translation Stiffness.</typeparam>
        /// <typeparam name="TTranslationResistance">The type for Translation Resistance.</typeparam>
        /// <typeparam name="TRotationStiffness">The type for Rotation Stiffness.</typeparam>
        /// <typeparam name="TRotationResistance">The type for Rotation Resistance.</typeparam>
        public static void ValidateConstraints<TExcelObject, TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance>(
            this ExcelBaseValidator<TExcelObject> validator)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslationStiffness, TTranslationResistance>, IExcelHasRotationConstraints<TRotationStiffness, TRotationResistance>
        {
            // Registers the six stiffness rules first, passing the stiffness types as the
            // translation and rotation type arguments. That makes this overload a superset: the
            // stiffness rules and the resistance rules below all run for the same object.
            ValidateConstraints<TExcelObject, TTranslationStiffness, TRotationStiffness>(validator);

            // Resistance is tied to one type, NonLinear, not to a set. The comparison is made
            // directly on the type, without a Free fallback, because a null type compares
            // not-equal to NonLinear. So for a null or any other type, resistance is not required
            // and the reset condition is true. Only a NonLinear type makes resistance required and
            // keeps it.
            validator.RuleFor(model => model.TranslationXResistance)
                .IsRequiredWhen(
                    instance =>
                        instance.TranslationXType == ExcelConstraintType.NonLinear)
                .PerformsActionWhen(
                    instance =>
                        instance.TranslationXType != ExcelConstraintType.NonLinear,
                    instance => instance.TranslationXResistance = default)
                .WithNameFromConfiguration();

            // Y-axis resistance, with the same NonLinear rule as X.
            validator.RuleFor(model => model.TranslationYResistance)
                .IsRequiredWhen(
                    instance =>
                        instance.TranslationYType == ExcelConstraintType.NonLinear)
                .PerformsActionWhen(
                    instance =>
                        instance.TranslationYType != ExcelConstraintType.NonLinear,
                    instance => instance.TranslationYResistance = default)
                .WithNameFromConfiguration();

            // Z-axis resistance, with the same NonLinear rule as X.
            validator.RuleFor(model => model.TranslationZResistance)
                .IsRequiredWhen(
                    instance =>
                        instance.TranslationZType == ExcelConstraintType.NonLinear)
                .PerformsActionWhen(
                    instance =>
                        instance.TranslationZType != ExcelConstraintType.NonLinear,
                    instance => instance.TranslationZResistance = default)
                .WithNameFromConfiguration();

            // Rotation resistance uses the same NonLinear test as translation; no separate set is
            // consulted.
            validator.RuleFor(model => model.RotationXResistance)
                .IsRequiredWhen(
                    instance =>
                        instance.RotationXType == ExcelConstraintType.NonLinear)
                .PerformsActionWhen(
                    instance =>
                        instance.RotationXType != ExcelConstraintType.NonLinear,
                    instance => instance.RotationXResistance = default)
                .WithNameFromConfiguration();

            // Rotation Y resistance, same pattern as rotation X.
            validator.RuleFor(model => model.RotationYResistance)
                .IsRequiredWhen(
                    instance =>
                        instance.RotationYType == ExcelConstraintType.NonLinear)
                .PerformsActionWhen(
                    instance =>
                        instance.RotationYType != ExcelConstraintType.NonLinear,
                    instance => instance.RotationYResistance = default)
                .WithNameFromConfiguration();

            // Rotation Z resistance, the last rule added. With the six stiffness rules from the
            // three-type-argument overload, this overload registers twelve rules in total.
            validator.RuleFor(model => model.RotationZResistance)
                .IsRequiredWhen(
                    instance =>
                        instance.RotationZType == ExcelConstraintType.NonLinear)
                .PerformsActionWhen(
                    instance =>
                        instance.RotationZType != ExcelConstraintType.NonLinear,
                    instance => instance.RotationZResistance = default)
                .WithNameFromConfiguration();
        }
    }
}
