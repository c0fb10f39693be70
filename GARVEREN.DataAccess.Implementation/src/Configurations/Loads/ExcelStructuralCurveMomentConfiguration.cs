/*
 * Describes to the shared Excel mapping base how each property of a structural curve moment load
 * becomes a worksheet column. The constructor does all the work: it declares the object types this
 * sheet depends on, then configures each property one by one. Each property gets a column position
 * from the Order enum and, where needed, a header, number format, unit handling, reference target
 * or starting version. Seven properties point at rows of other object types, and those same seven
 * types are the ones listed as dependencies.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using GARVEREN.DataAccess.Implementation.Compatibility;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Loads;
    using GARVEREN.DataAccess.Models.StructuralElements;
    using GARVEREN.DataAccess.Models.Subtypes;
    using UnitsNet;

    internal sealed class ExcelStructuralCurveMomentConfiguration :
        ExcelObjectCommonConfiguration<ExcelStructuralCurveMoment>
    {
        /// <summary>
        /// Column positions, numbered from 2. The position comes from these values, not from the
        /// order of the Property calls below: LoadCase is configured first but sits at 15. A new
        /// column needs a value here that no other entry uses.
        /// </summary>
        private enum Order
        {
            Type = 2,
            ForceAction = 3,
            Distribution = 4,
            Direction = 5,
            Value1 = 6,
            Value2 = 7,
            Member = 8,
            MemberRib = 9,
            Member2D = 10,
            Member2DRegion = 11,
            Member2DOpening = 12,
            Edge = 13,
            InternalEdge = 14,
            LoadCase = 15,
            CoordinateSystem = 16,
            Location = 17,
            CoordinateDefinition = 18,
            Origin = 19,
            Extent = 20,
            StartPoint = 21,
            EndPoint = 22,
            ParentId = 23
        }

        /// <summary>
        /// The compatibility resolver is used only once, for the ForceAction entries below, and is
        /// not kept after construction.
        /// </summary>
        public ExcelStructuralCurveMomentConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
        {
            // Each type listed here is also the target of exactly one HasReferenceTo call below.
            // Keep the two lists matched when a reference is added or removed.
            this.HasDependencyOn(typeof(ExcelStructuralCurveMember),
                                 typeof(ExcelStructuralCurveMemberRib),
                                 typeof(ExcelStructuralSurfaceMember),
                                 typeof(ExcelStructuralLoadCase),
                                 typeof(ExcelStructuralCurveEdge),
                                 typeof(ExcelStructuralSurfaceMemberOpening),
                                 typeof(ExcelStructuralSurfaceMemberRegion));

            this.Property(x => x.LoadCase)
                .HasOrder((int)Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.Single);

            // Both 2D member region and opening references are versioned from 2.0.0, while the
            // plain Member2D reference at position 10 carries no version.
            this.Property(x => x.Member2DRegion)
                .HasOrder((int)Order.Member2DRegion)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion), ReferencesMode.Single)
                .IsVersionedFrom(new Version(2, 0, 0));

            this.Property(x => x.Member2DOpening)
                .HasOrder((int)Order.Member2DOpening)
                .HasHeader("2D Member Opening")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberOpening), ReferencesMode.Single)
                .IsVersionedFrom(new Version(2, 0, 0));

            this.Property(x => x.Member)
                .HasOrder((int)Order.Member)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Single);

            this.Property(x => x.MemberRib)
                .HasOrder((int)Order.MemberRib)
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberRib), ReferencesMode.Single);

            this.Property(x => x.Member2D)
                .HasOrder((int)Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), ReferencesMode.Single);

            // Edge holds a plain number, not a reference. The format "0" shows it with no
            // decimals, so 3.0 appears as 3. InternalEdge is the column that points at
            // ExcelStructuralCurveEdge rows.
            this.Property(x => x.Edge)
                .HasOrder((int)Order.Edge)
                .HasFormat("0");

            this.Property(x => x.InternalEdge)
                .HasOrder((int)Order.InternalEdge)
                .HasReferenceTo(typeof(ExcelStructuralCurveEdge), ReferencesMode.Single);

            this.Property(x => x.Type)
                .HasOrder((int)Order.Type);

            // The entries for ForceAction are looked up by the model type and the property name,
            // so renaming the property changes which entries the resolver returns.
            this.Property(x => x.ForceAction)
                .HasOrder((int)Order.ForceAction)
                .HasCompatibilities(compatibilityResolver
                                       .ResolveAll(typeof(ExcelStructuralCurveMoment), nameof(ExcelStructuralCurveMoment.ForceAction)));

            this.Property(x => x.Distribution)
                .HasOrder((int)Order.Distribution);

            this.Property(x => x.Direction)
                .HasOrder((int)Order.Direction);

            // Value1 and Value2 share the same torque-per-length unit setup. The {unit}
            // placeholder in the header comes from that setup. "0.00" keeps two decimals, so
            // 12.345 shows as 12.35.
            this.Property(x => x.Value1)
                .HasOrder((int)Order.Value1)
                .HasHeader("Value 1 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(this.ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);

            this.Property(x => x.Value2)
                .HasOrder((int)Order.Value2)
                .HasHeader("Value 2 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(this.ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);

            this.Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem);

            this.Property(x => x.Location)
                .HasOrder((int)Order.Location);

            this.Property(x => x.CoordinateDefinition)
                .HasOrder((int)Order.CoordinateDefinition);

            this.Property(x => x.Origin)
                .HasOrder((int)Order.Origin);

            this.Property(x => x.Extent)
                .HasOrder((int)Order.Extent);

            // Start and end points use a length unit setup with three decimals, so 1.2345 shows as
            // 1.235.
            this.Property(x => x.StartPoint)
                .HasOrder((int)Order.StartPoint)
                .HasHeader("Start point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeetOrDouble);

            this.Property(x => x.EndPoint)
                .HasOrder((int)Order.EndPoint)
                .HasHeader("End point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeetOrDouble);

            // ParentId is the last column and is versioned from 1.0.6, earlier than the 2.0.0
            // region and opening columns.
            this.Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }
    }
}
