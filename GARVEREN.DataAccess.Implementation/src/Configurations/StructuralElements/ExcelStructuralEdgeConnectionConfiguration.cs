/*
 * Configures how ExcelStructuralEdgeConnection properties are laid out, all within the constructor
 * through fluent calls inherited from ExcelObjectCommonConfiguration. First the referenced element
 * types are registered. Then each property gets an order value from the private Order enum, plus,
 * where needed, a header, number format, unit configuration, reference target or starting version.
 * Translational and rotational stiffnesses share one six-decimal format but use different unit
 * configurations.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelStructuralEdgeConnectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralEdgeConnection>
    {
        /// <summary>
        /// Used by all six stiffness properties; as a .NET custom numeric format it keeps six
        /// decimals, so 1.5 is written as 1.500000.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelStructuralEdgeConnectionConfiguration()
        {
            // Every type passed to HasReferenceTo below appears in this list, so a new reference
            // property keeps that pairing by adding its type here too.
            HasDependencyOn(
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralSurfaceMemberRegion),
                typeof(ExcelStructuralSurfaceMemberOpening),
                typeof(ExcelStructuralCurveEdge));
            Property(x => x.Type).HasOrder((int)Order.Type);
            // BoundaryCondition, Member2DRegion and Member2DOpening start at version 2.0.0, while
            // Type and Member2D carry no version.
            Property(x => x.BoundaryCondition)
                .HasOrder((int)Order.BoundaryCondition)
                .IsVersionedFrom(new Version(2, 0, 0));
            Property(x => x.Member2D)
                .HasOrder((int)Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
            Property(x => x.Member2DRegion)
                .HasOrder((int)Order.Member2DRegion)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion))
                .IsVersionedFrom(new Version(2, 0, 0));
            Property(x => x.Member2DOpening)
                .HasOrder((int)Order.Member2DOpening)
                .HasHeader("2D Member Opening")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberOpening))
                .IsVersionedFrom(new Version(2, 0, 0));
            // The "0" format drops all decimals, so 2.6 is written as 3.
            Property(x => x.Edge)
                .HasOrder((int)Order.Edge)
                .HasFormat("0");
            // InternalEdge has the latest starting version in this file, 2.2.0, and points at
            // curve edge records.
            Property(x => x.InternalEdge)
                .HasOrder((int)Order.InternalEdge)
                .HasReferenceTo(typeof(ExcelStructuralCurveEdge))
                .IsVersionedFrom(new Version(2, 2, 0));
            // The headers are u for translation and fi for rotation, followed by the axis; the
            // stiffness properties below follow the same X, Y, Z order.
            Property(x => x.TranslationXType).HasOrder((int)Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder((int)Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder((int)Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder((int)Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder((int)Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder((int)Order.RotationZType).HasHeader("fiz");
            // Translational stiffness uses the pressure configuration (meganewtons per square
            // meter or kilopounds force per square foot), unlike the force-per-length one in the
            // point support configuration; every header holding {unit} is paired with a unit
            // configuration.
            Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationXStiffness)
                .HasHeader("Stiffness X {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationYStiffness)
                .HasHeader("Stiffness Y {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationZStiffness)
                .HasHeader("Stiffness Z {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            // The rotational configuration adds a per-length unit to rotational stiffness, so
            // metric and imperial differ in both angle and length unit.
            Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationXStiffness)
                .HasHeader("Stiffness Fix {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationYStiffness)
                .HasHeader("Stiffness Fiy {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationZStiffness)
                .HasHeader("Stiffness Fiz {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.CoordinateSystem).HasOrder((int)Order.CoordinateSystem);
            Property(x => x.CoordinateDefinition).HasOrder((int)Order.CoordinateDefinition);
            Property(x => x.Origin).HasOrder((int)Order.Origin);
            // StartPoint and EndPoint use the OrDouble length configuration with three decimals,
            // so 1.25 is written as 1.250.
            Property(x => x.StartPoint)
                .HasOrder((int)Order.StartPoint)
                .HasHeader("Start point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            Property(x => x.EndPoint)
                .HasOrder((int)Order.EndPoint)
                .HasHeader("End point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            // ParentId has the earliest starting version here, 1.0.6.
            Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Values run from 2 to 26 without gaps in call order, so inserting a property shifts every
        /// later value by one.
        /// </summary>
        private enum Order
        {
            Type = 2,
            BoundaryCondition = 3,
            Member2D = 4,
            Member2DRegion = 5,
            Member2DOpening = 6,
            Edge = 7,
            InternalEdge = 8,
            TranslationXType = 9,
            TranslationYType = 10,
            TranslationZType = 11,
            RotationXType = 12,
            RotationYType = 13,
            RotationZType = 14,
            TranslationXStiffness = 15,
            TranslationYStiffness = 16,
            TranslationZStiffness = 17,
            RotationXStiffness = 18,
            RotationYStiffness = 19,
            RotationZStiffness = 20,
            CoordinateSystem = 21,
            CoordinateDefinition = 22,
            Origin = 23,
            StartPoint = 24,
            EndPoint = 25,
            ParentId = 26
        }
    }
}
