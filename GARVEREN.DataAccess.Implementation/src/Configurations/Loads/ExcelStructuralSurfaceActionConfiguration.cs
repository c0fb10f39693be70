/*
 * Configures the surface action sheet, where each row applies a pressure value to a 2D member. It
 * can also reference a region of that member, a distribution and a load case. All four referenced
 * types are declared as dependencies. Three columns carry their own IsVersionedFrom settings:
 * ForceAction and the distribution reference use 1.0.9, and ParentId uses 1.0.6.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using System;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal sealed class ExcelStructuralSurfaceActionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceAction>
    {
        /// <summary>
        /// Positions run from Direction = 2 to ParentId = 12. Direction comes before Type here, the
        /// reverse of the point-load base, where Type is 2 and Direction is 3.
        /// </summary>
        private enum Order
        {
            Direction = 2,
            Type = Direction + 1,
            ForceAction = Type + 1,
            Value = ForceAction + 1,
            Member2DReference = Value + 1,
            Member2DRegionReference = Member2DReference + 1,
            Member2DDistributionReference = Member2DRegionReference + 1,
            LoadCase = Member2DDistributionReference + 1,
            CoordinateSystem = LoadCase + 1,
            Location = CoordinateSystem + 1,
            ParentId = Location + 1
        }

        public ExcelStructuralSurfaceActionConfiguration() : base()
        {
            HasDependencyOn(
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralLoadCase),
                typeof(ExcelStructuralSurfaceMemberRegion),
                typeof(ExcelStructuralSurfaceActionDistribution));

            Property(instance => instance.Direction)
                .HasOrder(Order.Direction);

            Property(instance => instance.Type)
                .HasOrder(Order.Type);

            // Version 1.0.9 is also the version the distribution configuration declares for its
            // whole sheet.
            Property(instance => instance.ForceAction)
                .HasOrder(Order.ForceAction)
                .IsVersionedFrom(new Version(1, 0, 9));

            // Value is the only quantity column here, configured as a pressure in the unit
            // configuration's choice of units with two decimals.
            Property(instance => instance.Value)
               .HasOrder(Order.Value)
               .HasHeader("Value {unit}")
               .HasUnitConfiguration(ConfigurePressureUnitWithKilonewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot)
               .HasFormat("0.00");

            // Custom headers replace the property names for the three 2D member reference columns.
            Property(instance => instance.Member2DReference)
                .HasOrder(Order.Member2DReference)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

            Property(instance => instance.Member2DRegionReference)
                .HasOrder(Order.Member2DRegionReference)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion));

            // This reference points to the distribution sheet, which itself is versioned from
            // 1.0.9, so both carry the same version.
            Property(instance => instance.Member2DDistributionReference)
                .HasOrder(Order.Member2DDistributionReference)
                .HasHeader("2D Member Distribution")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceActionDistribution))
                .IsVersionedFrom(new Version(1, 0, 9));

            Property(instance => instance.LoadCase)
                .HasOrder(Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase));

            Property(instance => instance.CoordinateSystem)
                .HasOrder(Order.CoordinateSystem);

            Property(instance => instance.Location)
                .HasOrder(Order.Location);

            // Version 1.0.6 is the earliest version set on any column in this sheet.
            Property(instance => instance.ParentId)
                .HasOrder(Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }
    }
}
