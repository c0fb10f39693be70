/*
 * Maps the properties of ExcelStructuralCurveAction through the fluent builder of
 * ExcelObjectCommonConfiguration, all in the constructor. Each property gets an ordinal from the
 * private Order enum and may also get a header, a numeric format, a unit configuration, a
 * reference to another mapped type, or a minimum version. The injected compatibility resolver is
 * queried once, for ForceAction only. Two private unit helpers are passed as delegates:
 * ConfigureDirectionVectorHeaders, defined here, and the base class helpers such as
 * ConfigureLengthUnitWithMillimetersAndInches.
 */
using System;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal sealed class ExcelStructuralCurveActionConfiguration
        : ExcelObjectCommonConfiguration<ExcelStructuralCurveAction>
    {
        public ExcelStructuralCurveActionConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
        {
            // Every type passed to HasReferenceTo below also appears in this list, so a new
            // reference target should be added here as well to keep the two in step.
            HasDependencyOn(typeof(ExcelStructuralCurveMember),
                typeof(ExcelStructuralCurveMemberRib),
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralCurveEdge),
                typeof(ExcelStructuralLoadCase),
                typeof(ExcelStructuralSurfaceMemberRegion),
                typeof(ExcelStructuralSurfaceMemberOpening));

            // Each ordinal is cast from the Order enum, so position comes from the enum values,
            // not from the sequence of these Property calls; Type resolves to 2.
            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            Property(x => x.LoadCase)
                .HasOrder((int)Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.Single);

            Property(x => x.Member)
                .HasOrder((int)Order.Member)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Single);
            Property(x => x.MemberRib)
                .HasOrder((int)Order.MemberRib)
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberRib), ReferencesMode.Single);
            Property(x => x.Member2D)
                .HasOrder((int)Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), ReferencesMode.Single);
            // Region and opening references are tagged with version 2.0.0, as are both direction
            // vectors, whereas ParentId carries 1.0.6.
            Property(x => x.Member2DRegion)
                .HasOrder((int)Order.Member2DRegion)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion), ReferencesMode.Single)
                .IsVersionedFrom(new Version(2, 0, 0));
            Property(x => x.Member2DOpening)
                .HasOrder((int)Order.Member2DOpening)
                .HasHeader("2D Member Opening")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberOpening), ReferencesMode.Single)
                .IsVersionedFrom(new Version(2, 0, 0));

            // Edge is a plain number formatted with "0", so 12.7 is written as "13"; the edge
            // reference itself lives in InternalEdge.
            Property(x => x.Edge)
                .HasOrder((int)Order.Edge)
                .HasFormat("0");
            Property(x => x.InternalEdge)
                .HasOrder((int)Order.InternalEdge)
                .HasReferenceTo(typeof(ExcelStructuralCurveEdge), ReferencesMode.Single);
            // ResolveAll runs once, when this configuration is constructed, and its result is
            // stored with the property.
            Property(x => x.ForceAction)
                .HasOrder((int)Order.ForceAction)
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveAction), nameof(ExcelStructuralCurveAction.ForceAction)));
            Property(x => x.Distribution)
                .HasOrder((int)Order.Distribution);
            Property(x => x.Direction)
                .HasOrder((int)Order.Direction);

            // Value and Value2 share the "0.00" format and the kN/m or k/ft unit helper, so 2.5
            // becomes "2.50".
            Property(x => x.Value)
                .HasOrder((int)Order.Value1)
                .HasHeader("Value 1 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);

            Property(x => x.Value2)
                .HasOrder((int)Order.Value2)
                .HasHeader("Value 2 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);

            // Vectors are read as strings, matching the three-part X;Y;Z header, and get their
            // unit header from ConfigureDirectionVectorHeaders rather than a format.
            Property(x => x.DirectionVector)
                .HasOrder((int)Order.DirectionVector1)
                .HasHeader("Vector 1(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureDirectionVectorHeaders)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));

            Property(x => x.DirectionVector2)
                .HasOrder((int)Order.DirectionVector2)
                .HasHeader("Vector 2(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureDirectionVectorHeaders)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));


            Property(x => x.CoordinateSystem)
                .HasOrder((int) Order.CoordinateSystem);
            Property(x => x.Location)
                .HasOrder((int) Order.Location);
            Property(x => x.CoordinateDefinition)
                .HasOrder((int) Order.CoordinateDefinition);
            Property(x => x.Origin)
                .HasOrder((int) Order.Origin);
            Property(x => x.Extent)
                .HasOrder((int) Order.Extent);
            // Start and end points use three decimals ("0.000"), so 1.5 is written as "1.500", in
            // metres or feet.
            Property(x => x.StartPoint)
                .HasOrder((int) Order.StartPoint)
                .HasHeader("Start point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.EndPoint)
                .HasOrder((int) Order.EndPoint)
                .HasHeader("End point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            // Eccentricities are rounded to whole numbers with "0" in millimetres or inches, e.g.
            // 12.4 becomes "12".
            Property(x => x.EccentricityEy)
                .HasOrder((int)Order.EccentricityEy)
                .HasHeader("Eccentricity ey {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);
            Property(x => x.EccentricityEz)
                .HasOrder((int)Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Supplies the pair of unit header strings for ForcePerLength direction vectors; both
        /// vector properties pass this method as their unit configuration.
        /// </summary>
        private void ConfigureDirectionVectorHeaders(
            ExcelObjectUnitPropertyConfiguration<ExcelLoadDirectionVector<UnitsNet.ForcePerLength>> unitConfig)
        {
            unitConfig.HasUnitHeader("[kN/m]", "[k/ft]");
        }

        /// <summary>
        /// Values run on from Type = 2, so ForceAction is 3, Member is 10, LoadCase is 17 and
        /// ParentId is 27; inserting a member mid-list shifts every later ordinal by one.
        /// </summary>
        private enum Order
        {
            Type = 2,
            ForceAction,
            Distribution,
            Direction,
            Value1,
            Value2,
            DirectionVector1,
            DirectionVector2,
            Member,
            MemberRib,
            Member2D,
            Member2DRegion,
            Member2DOpening,
            Edge,
            InternalEdge,
            LoadCase,
            CoordinateSystem,
            Location,
            CoordinateDefinition,
            Origin,
            Extent,
            StartPoint,
            EndPoint,
            EccentricityEy,
            EccentricityEz,
            ParentId
        }
    }
}
