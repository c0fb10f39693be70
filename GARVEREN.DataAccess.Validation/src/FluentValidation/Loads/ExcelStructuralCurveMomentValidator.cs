/*
 * Registers validation rules for one line moment load row of an Excel import, choosing them from
 * the validator's TargetVersion when the rules are set up. When DiffersFromTargetVersion is true,
 * AssertTargetVersionAndRegisterValidations starts from the 1.6 rules and walks down through
 * nested checks, so an older target gathers the rule sets of every version between itself and 1.6.
 * Otherwise only the 1.7 rules are added. The 1.7 set adds fixed field dependencies, then Origin
 * rules picked by ModelObjectConfiguration.OriginUsageVersion17, then range checks on Value and on
 * the points. The older sets mostly forbid fields their format lacks, and from 1.5 down they also
 * bound moment values with limits converted from kNm/m.
 */
using System;
using System.Linq;
using FluentValidation;
using JetBrains.Annotations;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Validation.FluentValidation.Extensions;
using GARVEREN.DataAccess.Validation.FluentValidation.Loads.Extensions;
using GARVEREN.Infrastructure.ExceptionHandling;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    /// <summary>
    /// Validates one line moment load row against the rules of the chosen target version; rules for
    /// older versions are layered on top of the newer ones.
    /// </summary>
    internal sealed class ExcelStructuralCurveMomentValidator : ExcelBaseValidator<ExcelStructuralCurveMoment>
    {
        /// <summary>
        /// Chooses which rule sets to register from TargetVersion. A target older than 1.7 gets the
        /// 1.6 rules and then every rule set down to its own version, so 1.4 receives the 1.6, 1.5
        /// and 1.4 sets plus 1.3 and 1.2 through the chained calls.
        /// </summary>
        private void AssertTargetVersionAndRegisterValidations()
        {
            // When DiffersFromTargetVersion returns false, this block is skipped and only the 1.7
            // rules at the end of the method are registered.
            if (this.DiffersFromTargetVersion())
            {
                // The six flags are computed once and steer the nested checks below. The 1.7 flag
                // adds no rules; it only lets a 1.7 target pass without an exception. Because of
                // the return at the end of the block, such a target gets no rule set at all.
                bool isOfversion1_7 = this.TargetVersion.Equals(Constants.VersionConstants.Version_1_7);
                bool isOfVersion1_6 = this.TargetVersion.Equals(Constants.VersionConstants.Version_1_6);
                bool isOfVersion1_5 = this.TargetVersion.Equals(Constants.VersionConstants.Version_1_5);
                bool isOfVersion1_4 = this.TargetVersion.Equals(Constants.VersionConstants.Version_1_4);
                bool isOfversion1_3 = this.TargetVersion.Equals(Constants.VersionConstants.Version_1_3);
                bool isOfversion1_2 = this.TargetVersion.Equals(Constants.VersionConstants.Version_1_2);

                // Any target that differs from the current version and is none of 1.2 to 1.7 is
                // rejected with a VersionException, not validated against some default.
                if (isOfVersion1_6 || isOfVersion1_5 || isOfVersion1_4 || isOfversion1_3 || isOfversion1_2)
                {
                    // ConfigureForTargetVersion_v_1_6 itself calls
                    // ConfigureForTargetVersion_v_1_5, and 1.4 chains down to 1.3 and 1.2, so
                    // deeper targets register those rule sets more than once.
                    ConfigureForTargetVersion_v_1_6();
                    // Each nested condition drops the newest remaining version. For a 1.3 target
                    // the calls run 1.6 (with 1.5 inside), 1.5, 1.4 (with 1.3 and 1.2 inside),
                    // then 1.3 (with 1.2 inside). A 1.5 target stops after the second 1.5 call.
                    if (isOfVersion1_5 || isOfVersion1_4 || isOfversion1_3 || isOfversion1_2)
                    {
                        ConfigureForTargetVersion_v_1_5();
                        if (isOfVersion1_4 || isOfversion1_3 || isOfversion1_2)
                        {
                            // ConfigureForTargetVersion_v_1_4 ends by calling the 1.3 rules, which
                            // call the 1.2 rules. A 1.4 target therefore gets all three older sets
                            // from this call alone.
                            ConfigureForTargetVersion_v_1_4();
                            if (isOfversion1_3 || isOfversion1_2)
                            {
                                ConfigureForTargetVersion_v_1_3();
                                if (isOfversion1_2)
                                {
                                    Contract.Requires<VersionException>(isOfversion1_2);
                                }
                            }
                        }
                    }
                }
                else if (!isOfversion1_7)
                {
                    // Reached for any target that is none of 1.2 to 1.7. The throw happens during
                    // rule setup, before this branch adds any rule set.
                    throw VersionException.TargetVersion();
                }

                // The early return keeps the 1.7 rules from being added on top of the rules for an
                // older target.
                return;
            }

            // Only a validator whose target matches the current version gets here, and it receives
            // the 1.7 rules and nothing from the older sets.
            this.ConfigureForTargetVersion_v_1_7();
        }

        /// <summary>
        /// Rules for the current format: moment type only, local coordinate system only, member
        /// location only, plus which fields each distribution, force action and coordinate
        /// definition needs or forbids.
        /// </summary>
        private void ConfigureForTargetVersion_v_1_7()
        {
            this.RequireHaveValueWhen(
                (cmo) => cmo.Values != null,
                (cmo) => cmo.Values,
                Constants.RequiredErrorClass.Required);

            // Type must fall in the Moment set of ForceLoadTypeAllowedValues; any other type is
            // reported as NotAllowed.
            this.BelongsToAllowedEnums(
                (cmo) => cmo.Type,
                Constants.ForceLoadTypeAllowedValues.Moment,
                Constants.RequiredErrorClass.NotAllowed);

            // A missing Distribution counts as Concentrated, so Position is required in that case
            // too.
            this.RequireHaveValueWhen(
               (cmo) => cmo.Distribution == ExcelCurveDistribution.Concentrated || cmo.Distribution == null,
               (cmo) => cmo.Position,
               Constants.RequiredErrorClass.Required);

            // A Linear distribution needs both ends of the load, Position1 and Position2 here and
            // Value and Value2 below. Concentrated, or an empty Distribution, uses the single
            // Position and Value instead.
            this.RequireHaveValueWhen(
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Linear,
                (cmo) => cmo.Position1,
                Constants.RequiredErrorClass.Required);

            this.RequireHaveValueWhen(
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Linear,
                (cmo) => cmo.Position2,
                Constants.RequiredErrorClass.Required);

            // Value is required for Concentrated, Linear and an empty Distribution, so only other
            // distributions such as Resultant may leave it out.
            this.RequireHaveValueWhen(
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Concentrated || cmo.Distribution == ExcelCurveDistribution.Linear || cmo.Distribution == null,
                (cmo) => cmo.Value,
                Constants.RequiredErrorClass.Required);

            this.RequireHaveValueWhen(
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Linear,
                (cmo) => cmo.Value2,
                Constants.RequiredErrorClass.Required);

            this.RequireHaveValueWhen(
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Linear,
                (cmo) => cmo.Position2,
                Constants.RequiredErrorClass.Required);

            // Direction is optional, but when it is given, its underlying value must be in the
            // OnlyVcs set. Reading Direction.Value depends on the condition having already
            // excluded null.
            this.HaveValueWhen(
                (cmo) => cmo.Direction != null,
                (cmo) => cmo.Direction,
                (cmo) => Constants.MomentDirectionAllowedValues.OnlyVcs.Contains(cmo.Direction.Value),
                Constants.RequiredErrorClass.NotAllowed);

            // The 1.7 format narrows CoordinateSystem to local only and Location to member only.
            // The 1.6 set further down accepts every option for the same two fields.
            this.BelongsToAllowedEnums(
                  (cmo) => cmo.CoordinateSystem,
                  Constants.ForceLoadCurveLineCoordSystemAllowedValues.OnlyLocal,
                  Constants.RequiredErrorClass.NotAllowed);

            this.BelongsToAllowedEnums(
                 (cmo) => cmo.Location,
                 Constants.CurvedBeamLocationAllowedValues.OnlyMember,
                 Constants.RequiredErrorClass.NotAllowed);

            // Member is required when ForceAction is empty or NoForceAction, but the next rule
            // forbids it for NoForceAction. Only an empty ForceAction can pass both.
            this.RequireHaveValueWhen(
                (cmo) => cmo.ForceAction == null || cmo.ForceAction == ExcelCurveForceAction.NoForceAction,
                (cmo) => cmo.Member,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
                (cmo) => cmo.ForceAction == ExcelCurveForceAction.NoForceAction,
                (cmo) => cmo.Member);

            this.RequireHaveValueWhen(
                (cmo) => cmo.ForceAction == ExcelCurveForceAction.RibMember,
                (cmo) => cmo.MemberRib,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
               (cmo) => cmo.ForceAction == ExcelCurveForceAction.NoForceAction || cmo.ForceAction == ExcelCurveForceAction.RibMember,
               (cmo) => cmo.MemberRib);

            this.RequireHaveValueWhen(
                (cmo) => cmo.ForceAction == ExcelCurveForceAction.SurfaceOnBeam,
                (cmo) => cmo.Member2D,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
               (cmo) => cmo.ForceAction == ExcelCurveForceAction.NoForceAction || cmo.ForceAction == ExcelCurveForceAction.SurfaceOnBeam,
               (cmo) => cmo.Member2D);

            this.RequireHaveValueWhen(
                (cmo) => cmo.ForceAction == ExcelCurveForceAction.Region,
                (cmo) => cmo.Member2DRegion,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
               (cmo) => cmo.ForceAction == ExcelCurveForceAction.NoForceAction || cmo.ForceAction == ExcelCurveForceAction.Region,
               (cmo) => cmo.Member2DRegion);

            // Without an InternalEdge, Edge is only accepted for NoForceAction or Opening.
            this.HaveValueWhen(
                (cmo) => cmo.InternalEdge == null,
                (cmo) => cmo.Edge,
                (cmo) => cmo.ForceAction == ExcelCurveForceAction.NoForceAction || cmo.ForceAction == ExcelCurveForceAction.Opening,
                Constants.RequiredErrorClass.Required);

            // Any row that carries an Edge must also carry an InternalEdge, whatever its
            // ForceAction.
            this.RequireHaveValueWhen(
                (cmo) => cmo.Edge != null,
                (cmo) => cmo.InternalEdge,
                Constants.RequiredErrorClass.Required);

            this.RequireHaveValueWhen(
                (cmo) => cmo.ForceAction == ExcelCurveForceAction.OpeningBorder,
                (cmo) => cmo.InternalEdge,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
               (cmo) => cmo.ForceAction == ExcelCurveForceAction.NoForceAction || cmo.ForceAction == ExcelCurveForceAction.OpeningBorder,
               (cmo) => cmo.InternalEdge);

            // StartPoint and EndPoint are required for XY or an empty definition and forbidden for
            // StartDirectionEnd. ReferenceSystemXYZ and CylindricalCoordinates neither require nor
            // forbid them here.
            this.RequireHaveValueWhen(
                    (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == null,
                    (cmo) => cmo.StartPoint,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.StartPoint);

            this.RequireHaveValueWhen(
                    (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == null,
                    (cmo) => cmo.EndPoint,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.EndPoint);

            // ReferenceSystemXYZ and CylindricalCoordinates need both ReferencePoint and Radius,
            // while XY and StartDirectionEnd forbid both. An empty CoordinateDefinition triggers
            // neither rule, so the two fields are optional there.
            this.RequireHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.ReferenceSystemXYZ || cmo.CoordinateDefinition == ExcelCoordinateDefinition.CylindricalCoordinates,
                (cmo) => cmo.ReferencePoint,
                Constants.RequiredErrorClass.Required);

            this.RequireHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.ReferenceSystemXYZ || cmo.CoordinateDefinition == ExcelCoordinateDefinition.CylindricalCoordinates,
                (cmo) => cmo.Radius,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.ReferencePoint);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.Radius);

            // The condition reads the configuration each time the rule runs. Origin is forbidden
            // for StartDirectionEnd only while the mode is Deprecated, a case the Deprecated
            // branch of ConfigureOriginForTargetVersion_v_1_7 already covers for every row.
            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd && this.ModelObjectConfiguration.OriginUsageVersion17 == ModelObjectConfiguration.OriginConfigurationVersion17.Deprecated,
                (cmo) => cmo.Origin);

            // A missing CoordinateDefinition counts as CoordinateSystemXY, so Extent, StartPoint
            // and EndPoint are required for it.
            this.RequireHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd || cmo.CoordinateDefinition == ExcelCoordinateDefinition.CylindricalCoordinates || cmo.CoordinateDefinition == null,
                (cmo) => cmo.Extent,
                Constants.RequiredErrorClass.Required);

            // Extent must also fall in the Incomplete set of LoadCurveExtentAllowedValues, the
            // same restriction the 1.6 rules apply.
            this.BelongsToAllowedEnums(
                (cmo) => cmo.Extent,
                Constants.LoadCurveExtentAllowedValues.Incomplete,
                Constants.RequiredErrorClass.NotAllowed);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd && this.ModelObjectConfiguration.OriginUsageVersion17 == ModelObjectConfiguration.OriginConfigurationVersion17.Deprecated,
                (cmo) => cmo.Origin);

            // The Origin rules depend on the model configuration, so they are registered
            // separately from the fixed rules above.
            ConfigureOriginForTargetVersion_v_1_7();
            // Adds the range checks on Value, StartPoint and EndPoint after the presence and
            // Origin rules.
            ConfigureEdgeValueForTargetVersion_v_1_7();
        }

        /// <summary>
        /// Range checks for the 1.7 target: tension-only limits on Value for three force actions,
        /// and the load curve point limits for XY coordinates. Each check receives a label string
        /// that is passed on with its bounds to DependentValueRangeBetweenOrEqual.
        /// </summary>
        private void ConfigureEdgeValueForTargetVersion_v_1_7()
        {
            #region Tension/Compression Only
            // For OpeningBorder, Opening and SurfaceOnBeam actions, Value must lie within the
            // tension only force limits.
            this.DependentValueRangeBetweenOrEqual(
                (cm) => cm.Value,
                (cm) => cm.ForceAction == ExcelCurveForceAction.OpeningBorder || cm.ForceAction == ExcelCurveForceAction.Opening || cm.ForceAction == ExcelCurveForceAction.SurfaceOnBeam,
                "ValueForTensionOnly",
                Constants.RequiredErrorClass.NotAllowed,
                Constants.TensionOnlyForceValueConstants.TensionOnlyForceMin,
                Constants.TensionOnlyForceValueConstants.TensionOnlyForceMax);

            #endregion

            #region Values
            // Points are range checked as doubles for XY coordinates only; resultant distributions
            // skip the StartPoint check.
            this.DependentValueRangeBetweenOrEqual(
                (cm) => Convert.ToDouble(cm.StartPoint),
                (cm) => cm.Distribution != ExcelCurveDistribution.Resultant && cm.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY,
                "StartPoint",
                Constants.RequiredErrorClass.NotAllowed,
                Constants.LoadCurvePointsConstants.LoadCurvePointsMin,
                Constants.LoadCurvePointsConstants.LoadCurvePointsMax);

            // The first half of the condition follows from the second, so EndPoint is checked
            // exactly when CoordinateDefinition is CoordinateSystemXY. Unlike StartPoint, it has
            // no exception for a Resultant distribution.
            this.DependentValueRangeBetweenOrEqual(
                (cm) => Convert.ToDouble(cm.EndPoint),
                (cm) => (cm.CoordinateDefinition != ExcelCoordinateDefinition.CylindricalCoordinates) && cm.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY,
                "EndPoint",
                Constants.RequiredErrorClass.NotAllowed,
                Constants.LoadCurvePointsConstants.LoadCurvePointsMin,
                Constants.LoadCurvePointsConstants.LoadCurvePointsMax);
            #endregion
        }

        /// <summary>
        /// Rules for the 1.6 target: only concentrated distribution and the wider option sets for
        /// direction, coordinate system, location and coordinate definition. It chains into the 1.5
        /// rules.
        /// </summary>
        private void ConfigureForTargetVersion_v_1_6()
        {
            this.RequireHaveValueWhen(
                (cmo) => cmo.Values != null,
                (cmo) => cmo.Values,
                Constants.RequiredErrorClass.Required);

            // Every target from 1.6 down passes through this method, so all of them limit
            // Distribution to the OnlyConcentrated set.
            this.BelongsToAllowedEnums(
                (cmo) => cmo.Distribution,
                Constants.LoadCurveDistributionAllowedValueWithoutResultant.OnlyConcentrated,
             Constants.RequiredErrorClass.NotAllowed);

            // Direction, CoordinateSystem, Location and CoordinateDefinition accept every option
            // here, wider than the 1.7 sets. The 1.4 and 1.2 rules later forbid some of these
            // fields outright for their targets.
            this.BelongsToAllowedEnums(
               (cmo) => cmo.Direction,
               Constants.MomentDirectionAllowedValues.AllowAllOption,
               Constants.RequiredErrorClass.NotAllowed);

            this.BelongsToAllowedEnums(
                (cmo) => cmo.CoordinateSystem,
                Constants.ForceLoadCurveLineCoordSystemAllowedValues.AllowAllOption,
                Constants.RequiredErrorClass.NotAllowed);

            this.BelongsToAllowedEnums(
                (cmo) => cmo.Location,
                Constants.CurvedBeamLocationAllowedValues.AllowAllOption,
                Constants.RequiredErrorClass.NotAllowed);


            this.BelongsToAllowedEnums(
                (cmo) => cmo.CoordinateDefinition,
                Constants.CurveCoordinateDefinitionValues.AllowAllOption,
                Constants.RequiredErrorClass.NotAllowed);

            this.BelongsToAllowedEnums(
                (cmo) => cmo.Extent,
                Constants.LoadCurveExtentAllowedValues.Incomplete,
                Constants.RequiredErrorClass.NotAllowed);

            this.RequireHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == null,
                (cmo) => cmo.StartPoint,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.StartPoint);

            this.RequireHaveValueWhen(
                    (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == null,
                (cmo) => cmo.EndPoint,
                Constants.RequiredErrorClass.Required);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.EndPoint);

            // Origin is forbidden for StartDirectionEnd without consulting OriginUsageVersion17;
            // the configuration switch is used only for the 1.7 target.
            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                (cmo) => cmo.Origin);

            // Because this call is here, every target that reaches the 1.6 rules also receives the
            // 1.5 value checks.
            ConfigureForTargetVersion_v_1_5();
        }

        /// <summary>
        /// Origin handling for version 1.7 follows ModelObjectConfiguration.OriginUsageVersion17.
        /// Deprecated forbids Origin on every row; the other two modes require it for some
        /// coordinate definitions and forbid it for the rest.
        /// </summary>
        private void ConfigureOriginForTargetVersion_v_1_7()
        {
            // The switch is read once, when rules are registered, so the configuration at that
            // moment fixes which Origin rules exist. This differs from the StartDirectionEnd
            // Origin rules in ConfigureForTargetVersion_v_1_7, whose conditions read the
            // configuration each time they run.
            switch (this.ModelObjectConfiguration.OriginUsageVersion17)
            {
                case ModelObjectConfiguration.OriginConfigurationVersion17.Deprecated:
                    // The condition is always true, so any row that carries an Origin fails,
                    // whatever its coordinate definition.
                    this.CannotHaveValueWhen(
                        (cmo) => true,
                        (cmo) => cmo.Origin);
                    break;
                case ModelObjectConfiguration.OriginConfigurationVersion17.MandatoryForStraitCoordinates:
                    // In this mode StartDirectionEnd needs an Origin and the other three
                    // definitions forbid it. An empty CoordinateDefinition is in neither rule, so
                    // Origin stays optional there.
                    this.RequireHaveValueWhen(
                        (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                        (cmo) => cmo.Origin,
                        Constants.RequiredErrorClass.Required);

                    this.CannotHaveValueWhen(
                        (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == ExcelCoordinateDefinition.CylindricalCoordinates || cmo.CoordinateDefinition == ExcelCoordinateDefinition.ReferenceSystemXYZ,
                        (cmo) => cmo.Origin);
                    break;
                case ModelObjectConfiguration.OriginConfigurationVersion17.MandatoryForCylindricalCoordinates:
                    // Here both CylindricalCoordinates and StartDirectionEnd need an Origin, and
                    // only XY and ReferenceSystemXYZ forbid it. An empty definition is again left
                    // open.
                    this.RequireHaveValueWhen(
                        (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CylindricalCoordinates || cmo.CoordinateDefinition == ExcelCoordinateDefinition.StartDirectionEnd,
                        (cmo) => cmo.Origin,
                        Constants.RequiredErrorClass.Required);

                    this.CannotHaveValueWhen(
                        (cmo) => cmo.CoordinateDefinition == ExcelCoordinateDefinition.CoordinateSystemXY || cmo.CoordinateDefinition == ExcelCoordinateDefinition.ReferenceSystemXYZ,
                        (cmo) => cmo.Origin);
                    break;
                // An unknown configuration value throws, so adding a new mode requires a new case
                // here.
                default:
                    // The message interpolates the enum value, which prints its name, or its
                    // number when the value has no named member.
                    throw Exceptions.NotImplementedException(
                        $"{this.ModelObjectConfiguration.OriginUsageVersion17} is not implemented.");
            }
        }

        /// <summary>
        /// Rules carried down to version 1.5 and older: the deprecated local moment type is
        /// flagged, and moment values must lie between 0 and int.MaxValue kNm/m after conversion to
        /// the unit system.
        /// </summary>
        private void ConfigureForTargetVersion_v_1_5()
        {
            this.BelongsToAllowedEnums(
                (cmo) => cmo.Type,
                Constants.ForceLoadTypeAllowedValues.MomentDeprecatedLocal,
                Constants.RequiredErrorClass.DeprecatedValue);

            // The condition holds for any Distribution other than Concentrated, Linear and
            // Resultant, including an empty one because null equals none of them. Such rows are
            // reported with the DeprecatedValue error class.
            this.DependentDoesNotHaveValueWhen(
                (cmo) => cmo.Values,
                (cmo) => cmo.Value,
                (cmo) => cmo.Distribution != ExcelCurveDistribution.Concentrated && cmo.Distribution != ExcelCurveDistribution.Linear && cmo.Distribution != ExcelCurveDistribution.Resultant,
                Constants.RequiredErrorClass.DeprecatedValue);

            // This check uses the row's own UnitSystem, while the range checks below use the
            // validator's UnitSystem.
            this.HaveValueWhen(
                (cmo) => cmo.Value != null,
                (cmo) => cmo.Value,
                (cmo) => (cmo.Value ?? 0) >= UnitConverter.ConvertFrom(0d, MomentUnit.KilonewtonMeterPerMeter, cmo.UnitSystem) && (cmo.Value ?? 0) <= UnitConverter.ConvertFrom(int.MaxValue, MomentUnit.KilonewtonMeterPerMeter, cmo.UnitSystem),
                Constants.RequiredErrorClass.InvalidMomentValues);

            // Value is range checked for Linear and Concentrated only. Both bounds are computed
            // once at registration, by converting 0 and int.MaxValue kNm/m into the validator's
            // UnitSystem, so a later change to that UnitSystem does not move them.
            this.DependentValueRangeBetweenOrEqual(
                (cmo) => Convert.ToDouble(cmo.Value),
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Linear || cmo.Distribution == ExcelCurveDistribution.Concentrated,
                "Value",
                Constants.RequiredErrorClass.InvalidMomentValues,
                UnitConverter.ConvertFrom(0d, MomentUnit.KilonewtonMeterPerMeter, this.UnitSystem),
                UnitConverter.ConvertFrom(int.MaxValue, MomentUnit.KilonewtonMeterPerMeter, this.UnitSystem));

            // Value2 gets the same converted bounds but is checked only for Linear, the one
            // distribution that requires a second value in the 1.7 rules.
            this.DependentValueRangeBetweenOrEqual(
                (cmo) => Convert.ToDouble(cmo.Value2),
                (cmo) => cmo.Distribution == ExcelCurveDistribution.Linear,
                "Value2",
                Constants.RequiredErrorClass.InvalidMomentValues,
                UnitConverter.ConvertFrom(0d, MomentUnit.KilonewtonMeterPerMeter, this.UnitSystem),
                UnitConverter.ConvertFrom(int.MaxValue, MomentUnit.KilonewtonMeterPerMeter, this.UnitSystem));
        }

        /// <summary>
        /// Fields added after 1.4 must stay empty for targets of 1.4 or older.
        /// </summary>
        private void ConfigureForTargetVersion_v_1_4()
        {
            // Each rule uses the field's own presence as its condition, so any non-empty value
            // fails. The nine fields checked here are CoordinateDefinition, ForceAction,
            // StartPoint, EndPoint, Edge, InternalEdge, ReferencePoint, Radius and Origin.
            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateDefinition != null,
                (cmo) => cmo.CoordinateDefinition);

            this.CannotHaveValueWhen(
                (cmo) => cmo.ForceAction != null,
                (cmo) => cmo.ForceAction);

            this.CannotHaveValueWhen(
                (cmo) => cmo.StartPoint != null,
                (cmo) => cmo.StartPoint);

            this.CannotHaveValueWhen(
                (cmo) => cmo.EndPoint != null,
                (cmo) => cmo.EndPoint);

            this.CannotHaveValueWhen(
                (cmo) => cmo.Edge != null,
                (cmo) => cmo.Edge);

            this.CannotHaveValueWhen(
                (cmo) => cmo.InternalEdge != null,
                (cmo) => cmo.InternalEdge);

            this.CannotHaveValueWhen(
                (cmo) => cmo.ReferencePoint != null,
                (cmo) => cmo.ReferencePoint);

            this.CannotHaveValueWhen(
                (cmo) => cmo.Radius != null,
                (cmo) => cmo.Radius);

            this.CannotHaveValueWhen(
                (cmo) => cmo.Origin != null,
                (cmo) => cmo.Origin);

            ConfigureForTargetVersion_v_1_3();
        }

        /// <summary>
        /// Extent must stay empty for targets of 1.3 or older.
        /// </summary>
        private void ConfigureForTargetVersion_v_1_3()
        {
            this.CannotHaveValueWhen(
                (cmo) => cmo.Extent != null,
                (cmo) => cmo.Extent);

            ConfigureForTargetVerion_v_1_2();
        }

        /// <summary>
        /// Location and CoordinateSystem must stay empty for the oldest target, 1.2.
        /// </summary>
        private void ConfigureForTargetVerion_v_1_2()
        {
            // Location and CoordinateSystem, which the 1.6 set accepts with every option, must be
            // empty for a 1.2 target. A row with either field filled fails here, even though it
            // passed the 1.6 enum checks.
            this.CannotHaveValueWhen(
               (cmo) => cmo.Location != null,
               (cmo) => cmo.Location);

            this.CannotHaveValueWhen(
                (cmo) => cmo.CoordinateSystem != null,
                (cmo) => cmo.CoordinateSystem);
        }
    }
}
