/*
 * Describes each property of an ExcelStructuralCurveConnection to the shared
 * ExcelObjectCommonConfiguration base, entirely from the constructor. Each Property chain fixes a
 * position from the private Order enum and, where needed, a header, a numeric format and a unit
 * configuration. The connection references a curve member and a curve member rib. It is declared
 * dependent on both of those types. Compared with the surface-edge configuration it adds Type and
 * CoordinateSystem, which shift the later positions.
 */
using GARVEREN.DataAccess.Models.StructuralElements;
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    /// <summary>
    /// Carries no state of its own; its whole effect is the sequence of base-class calls made in
    /// the constructor.
    /// </summary>
    internal sealed class ExcelStructuralCurveConnectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveConnection>
    {
        /// <summary>
        /// Six fixed decimals under .NET custom formatting, so 0.25 is written as 0.250000; shared
        /// by all six stiffness properties.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelStructuralCurveConnectionConfiguration()
        {
            // Lists exactly the two types that Member and MemberRib reference below.
            HasDependencyOn(typeof(ExcelStructuralCurveMember), typeof(ExcelStructuralCurveMemberRib));

            Property(x => x.Member).HasOrder((int)Order.Member).HasReferenceTo(typeof(ExcelStructuralCurveMember));
            Property(x => x.MemberRib).HasOrder((int)Order.MemberRib).HasReferenceTo(typeof(ExcelStructuralCurveMemberRib));
            // Type gets only a position, with no header, format or unit.
            Property(x => x.Type).HasOrder((int)Order.Type);
            Property(x => x.TranslationXType).HasOrder((int)Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder((int)Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder((int)Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder((int)Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder((int)Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder((int)Order.RotationZType).HasHeader("fiz");
            // Translation stiffnesses take the pressure unit configuration; here the unit is
            // configured before the format, unlike the surface-edge chains.
            Property(x => x.TranslationXStiffness).HasOrder((int)Order.TranslationXStiffness).HasHeader("Stiffness X {unit}").HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot).HasFormat(stiffnessFormat);
            Property(x => x.TranslationYStiffness).HasOrder((int)Order.TranslationYStiffness).HasHeader("Stiffness Y {unit}").HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot).HasFormat(stiffnessFormat);
            Property(x => x.TranslationZStiffness).HasOrder((int)Order.TranslationZStiffness).HasHeader("Stiffness Z {unit}").HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot).HasFormat(stiffnessFormat);
            // Rotational stiffnesses use the rotational-stiffness-per-length unit configuration
            // instead of the pressure one.
            Property(x => x.RotationXStiffness).HasOrder((int)Order.RotationXStiffness).HasHeader("Stiffness Fix {unit}").HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot).HasFormat(stiffnessFormat);
            Property(x => x.RotationYStiffness).HasOrder((int)Order.RotationYStiffness).HasHeader("Stiffness Fiy {unit}").HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot).HasFormat(stiffnessFormat);
            Property(x => x.RotationZStiffness).HasOrder((int)Order.RotationZStiffness).HasHeader("Stiffness Fiz {unit}").HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot).HasFormat(stiffnessFormat);
            // CoordinateSystem, CoordinateDefinition and Origin are configured with an order
            // alone.
            Property(x => x.CoordinateSystem).HasOrder((int)Order.CoordinateSystem);
            Property(x => x.CoordinateDefinition).HasOrder((int)Order.CoordinateDefinition);
            Property(x => x.Origin).HasOrder((int)Order.Origin);
            // Three decimals with the length unit configuration, so 12 is written as 12.000.
            Property(x => x.StartPoint).HasOrder((int)Order.StartPoint).HasHeader("Start point {unit}").HasFormat("0.000").HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            Property(x => x.EndPoint).HasOrder((int)Order.EndPoint).HasHeader("End point {unit}").HasFormat("0.000").HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            // ParentId is the only property given a version, 1.0.6, through IsVersionedFrom.
            Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Member starts at 2 and each later member counts up by one. MemberRib is 3, Type 4, the
        /// six type properties 5–10, the stiffnesses 11–16, CoordinateSystem 17 and ParentId 22.
        /// Adding or moving a member renumbers everything after it.
        /// </summary>
        private enum Order
        {
            Member = 2,
            MemberRib,
            Type,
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
            CoordinateSystem,
            CoordinateDefinition,
            Origin,
            StartPoint,
            EndPoint,
            ParentId,
        }
    }
}
