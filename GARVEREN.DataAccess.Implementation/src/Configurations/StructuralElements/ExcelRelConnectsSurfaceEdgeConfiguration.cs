/*
 * Describes each property of an ExcelRelConnectsSurfaceEdge to the shared
 * ExcelObjectCommonConfiguration base. All of the setup runs in the constructor as fluent chains
 * on Property. Each chain takes a position from the private Order enum and, where given, a header,
 * a numeric format string and a unit configuration. The entity is declared dependent on
 * ExcelStructuralSurfaceMember, the same type its Member2D property references. Translation and
 * rotation stiffnesses share one six-decimal format but take different unit configurations.
 */
using GARVEREN.DataAccess.Models.StructuralElements;
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    /// <summary>
    /// Adds no members beyond the constructor and the Order enum, so everything it supplies reaches
    /// the base class through calls made at construction.
    /// </summary>
    internal sealed class ExcelRelConnectsSurfaceEdgeConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsSurfaceEdge>
    {
        /// <summary>
        /// Custom .NET numeric format with six fixed decimals, so a stiffness of 1.5 is written as
        /// 1.500000; all six stiffness properties use it.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelRelConnectsSurfaceEdgeConfiguration()
        {
            // Names the same type that Member2D references below.
            HasDependencyOn(typeof(ExcelStructuralSurfaceMember));

            Property(x => x.Member2D).HasOrder((int)Order.Member2D).HasHeader("2D Member").HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
            // Format "0" writes Edge as a whole number with no decimal part.
            Property(x => x.Edge).HasOrder((int)Order.Edge).HasFormat("0");
            Property(x => x.TranslationXType).HasOrder((int)Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder((int)Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder((int)Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder((int)Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder((int)Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder((int)Order.RotationZType).HasHeader("fiz");
            // Headers keep a literal {unit} token alongside a unit configuration; the translation
            // stiffnesses use the pressure configuration, while the rotational stiffnesses below
            // use the rotational-stiffness-per-length one.
            Property(x => x.TranslationXStiffness).HasOrder((int)Order.TranslationXStiffness).HasHeader("Stiffness X {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationYStiffness).HasOrder((int)Order.TranslationYStiffness).HasHeader("Stiffness Y {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationZStiffness).HasOrder((int)Order.TranslationZStiffness).HasHeader("Stiffness Z {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.RotationXStiffness).HasOrder((int)Order.RotationXStiffness).HasHeader("Stiffness Fix {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationYStiffness).HasOrder((int)Order.RotationYStiffness).HasHeader("Stiffness Fiy {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationZStiffness).HasOrder((int)Order.RotationZStiffness).HasHeader("Stiffness Fiz {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.CoordinateDefinition).HasOrder((int)Order.CoordinateDefinition);
            Property(x => x.Origin).HasOrder((int)Order.Origin);
            // StartPoint and EndPoint use three decimals and the length unit configuration, so 2.5
            // is written as 2.500.
            Property(x => x.StartPoint).HasOrder((int)Order.StartPoint).HasHeader("Start point {unit}").HasFormat("0.000").HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            Property(x => x.EndPoint).HasOrder((int)Order.EndPoint).HasHeader("End point {unit}").HasFormat("0.000").HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            // Only ParentId passes a Version, 1.0.6, to IsVersionedFrom; no other property here
            // makes a version call.
            Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Member2D is fixed at 2 and each later member counts up by one. Edge is 3, the six type
        /// properties are 4–9, the stiffnesses 10–15, and ParentId is 20. Inserting a member
        /// renumbers every member after it and so shifts the positions passed to HasOrder.
        /// </summary>
        private enum Order
        {
            Member2D = 2,
            Edge,
            TranslationXType,
            TranslationYType,
            TranslationZType,
            RotationXType,
            RotationYType,
            RotationZType,
            TranslationXStiffness,
            TranslationYStiffness,
            TranslationZStiffness,
            RotationXStiffness,
            RotationYStiffness,
            RotationZStiffness,
            CoordinateDefinition,
            Origin,
            StartPoint,
            EndPoint,
            ParentId,
        }
    }
}
