/*
 * Configures how ExcelStructuralPointSupport properties are laid out, all in the constructor. It
 * first registers the point connection and curve member types that supports refer to. Each
 * property then gets an order from the private Order enum, and most add a header, a format, a unit
 * configuration, a reference or a starting version. The six stiffnesses share one six-decimal
 * format. Translational stiffness uses force-per-length units, and rotational stiffness uses
 * rotational stiffness units without the per-length part used for edge connections.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelStructuralPointSupportConfiguration
        : ExcelObjectCommonConfiguration<ExcelStructuralPointSupport>
    {
        /// <summary>
        /// Repeated here rather than shared with the edge connection configuration; six decimals
        /// write 0.25 as 0.250000.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelStructuralPointSupportConfiguration()
        {
            // Matches the two HasReferenceTo targets below, Node and Member.
            HasDependencyOn(typeof(ExcelStructuralPointConnection), typeof(ExcelStructuralCurveMember));
            Property(x => x.Type).HasOrder((int)Order.Type);
            // BoundaryCondition, Member, CoordinateSystem, Origin, CoordinateDefinition and
            // PositionX all start at version 2.2.0, while Type, Node and the twelve type and
            // stiffness properties carry no version.
            Property(x => x.BoundaryCondition)
                .HasOrder((int)Order.BoundaryCondition)
                .HasHeader("Boundary condition")
                .IsVersionedFrom(new Version(2, 2, 0));
            // Node is the only reference here without a starting version.
            Property(x => x.Node).HasOrder((int)Order.Node).HasHeader("Node")
                .HasReferenceTo(typeof(ExcelStructuralPointConnection));
            Property(x => x.Member)
                .HasOrder((int)Order.Member)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember))
                .HasHeader("Member")
                .IsVersionedFrom(new Version(2, 2, 0));
            Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem)
                .HasHeader("Coordinate system")
                .IsVersionedFrom(new Version(2, 2, 0));
            Property(x => x.Origin)
                .HasOrder((int)Order.Origin)
                .HasHeader("Origin")
                .IsVersionedFrom(new Version(2, 2, 0));
            Property(x => x.CoordinateDefinition)
                .HasOrder((int)Order.CoordinateDefinition)
                .HasHeader("Coordinate definition")
                .IsVersionedFrom(new Version(2, 2, 0));
            // Uses the OrDouble length configuration with three decimals, so 4.5 is written as
            // 4.500.
            Property(x => x.PositionX)
                .HasOrder((int)Order.PositionX)
                .HasHeader("Position x {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble)
                .IsVersionedFrom(new Version(2, 2, 0));
            Property(x => x.TranslationXType).HasOrder((int)Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder((int)Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder((int)Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder((int)Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder((int)Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder((int)Order.RotationZType).HasHeader("fiz");
            // Translational stiffness uses the force-per-length configuration, named for
            // meganewtons per meter and kilopounds force per foot.
            Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationXStiffness)
                .HasHeader("Stiffness X {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationYStiffness)
                .HasHeader("Stiffness Y {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationZStiffness)
                .HasHeader("Stiffness Z {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            // Rotational stiffness uses the configuration named for meganewton meters per radian
            // and kilopound force feet per degree.
            Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationXStiffness)
                .HasHeader("Stiffness Fix {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationYStiffness)
                .HasHeader("Stiffness Fiy {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationZStiffness)
                .HasHeader("Stiffness Fiz {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
        }

        /// <summary>
        /// Origin (7) precedes CoordinateDefinition (8), the reverse of the edge connection enum;
        /// values run from 2 to 21 without gaps.
        /// </summary>
        private enum Order
        {
            Type = 2,
            BoundaryCondition = 3,
            Node = 4,
            Member = 5,
            CoordinateSystem = 6,
            Origin = 7,
            CoordinateDefinition = 8,
            PositionX = 9,
            TranslationXType = 10,
            TranslationYType = 11,
            TranslationZType = 12,
            RotationXType = 13,
            RotationYType = 14,
            RotationZType = 15,
            TranslationXStiffness = 16,
            TranslationYStiffness = 17,
            TranslationZStiffness = 18,
            RotationXStiffness = 19,
            RotationYStiffness = 20,
            RotationZStiffness = 21
        }
    }
}
