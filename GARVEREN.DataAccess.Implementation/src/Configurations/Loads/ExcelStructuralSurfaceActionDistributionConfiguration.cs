/*
 * Configures the surface action distribution sheet, which the surface action sheet references. It
 * has an explicit sheet name and is versioned from 1.0.9 as a whole. Its nodes and applied-to
 * members are multi-reference columns pointing to point connections and curve members, and those
 * two types are the declared dependencies. The local coordinate system adjustment is stored as a
 * type, three coordinates and a rotation, each with a length or angle unit configuration.
 */
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using System;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal sealed class ExcelStructuralSurfaceActionDistributionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceActionDistribution>
    {
        /// <summary>
        /// Positions run from Type = 2 to LoadAppliedTo = 12.
        /// </summary>
        private enum Order
        {
            Type = 2,
            Nodes = Type + 1,
            Edges = Nodes + 1,
            Layer = Edges + 1,
            LCSAdjustmentLCS = Layer + 1,
            LCSAdjustmentX = LCSAdjustmentLCS + 1,
            LCSAdjustmentY = LCSAdjustmentX + 1,
            LCSAdjustmentZ = LCSAdjustmentY + 1,
            LCSAdjustmentRotation = LCSAdjustmentZ + 1,
            DistributionTo = LCSAdjustmentRotation + 1,
            LoadAppliedTo = DistributionTo + 1
        }

        public ExcelStructuralSurfaceActionDistributionConfiguration() : base()
        {
            HasWorksheetName("StructuralSurfaceActionDistri");
            IsVersionedFrom(new Version(1, 0, 9));
            HasDependencyOn(
                typeof(ExcelStructuralPointConnection),
                typeof(ExcelStructuralCurveMember));

            Property(instance => instance.Type)
                .HasOrder(Order.Type);

            // ReferencesMode.Multiple lets one cell hold several point connection references,
            // unlike the single-reference columns in the other configurations.
            Property(instance => instance.Nodes)
                .HasOrder(Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);

            // Edges is read as a string rather than as the property's own type.
            Property(instance => instance.Edges)
                .HasOrder(Order.Edges)
                .ShouldBeReadAs(typeof(string));

            Property(instance => instance.Layer)
                .HasOrder(Order.Layer);

            Property(instance => instance.LCSAdjustmentLCS)
                .HasOrder(Order.LCSAdjustmentLCS)
                .HasHeader("LCS Type");

            // Unlike the point-load position columns, these coordinate columns use the
            // meters-and-feet configuration and set no number format.
            Property(instance => instance.LCSAdjustmentX)
                .HasOrder(Order.LCSAdjustmentX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(instance => instance.LCSAdjustmentY)
                .HasOrder(Order.LCSAdjustmentY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(instance => instance.LCSAdjustmentZ)
                .HasOrder(Order.LCSAdjustmentZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(instance => instance.LCSAdjustmentRotation)
                .HasOrder(Order.LCSAdjustmentRotation)
                .HasHeader("LCS Rotation {unit}")
                .HasUnitConfiguration(ConfigureAngleUnitWithDegrees);

            Property(instance => instance.DistributionTo)
                .HasOrder(Order.DistributionTo);

            // The property is Members1D, but its position and header come from LoadAppliedTo. It
            // holds several curve member references per cell.
            Property(instance => instance.Members1D)
                .HasOrder(Order.LoadAppliedTo)
                .HasHeader("Load applied to")
                .HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Multiple);
        }
    }
}
