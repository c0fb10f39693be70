/*
 * Declares how a rigid cross connection is laid out on an Excel worksheet. The constructor records
 * the type's dependency and version, then maps each model property through a fluent chain giving
 * its order, header, number format and unit configuration. Column positions come from the private
 * Order enum rather than from the sequence of calls. The six degrees of freedom appear as type
 * columns first, then stiffness and resistance pairs, with translation before rotation in each
 * group.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    /// <summary>
    ///     Configures serializing <see cref="ExcelRelConnectsRigidCross" /> to an Excel worksheet.
    /// </summary>
    internal sealed class ExcelRelConnectsRigidCrossConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsRigidCross>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelRelConnectsRigidCrossConfiguration" /> class.
        /// </summary>
        public ExcelRelConnectsRigidCrossConfiguration()
        {
            // The dependency names the same curve-member type that the Members property references
            // below.
            HasDependencyOn(typeof(ExcelStructuralCurveMember));
            // The type as a whole is versioned from 1.0.3, while ParentId further down names its
            // own later version, 1.0.6.
            IsVersionedFrom(new Version(1,0,3));

            // Members is mapped as a reference to curve members in ReferencesMode.Multiple, unlike
            // the single-reference mode used in these configurations for one owning element.
            Property(x => x.Members).HasOrder(Order.Members).HasHeader("1D Members").HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Multiple);
            Property(x => x.Type).HasOrder(Order.Type);
            // Headers u1, u2 and u belong to the X, Y and Z translations, and fi1, fi2 and fi to
            // the rotations about the same axes. The pairing is set only by which property each
            // chain is attached to.
            Property(x => x.TranslationXType).HasOrder(Order.TranslationFirstType).HasHeader("u1");
            Property(x => x.TranslationYType).HasOrder(Order.TranslationSecondType).HasHeader("u2");
            Property(x => x.TranslationZType).HasOrder(Order.TranslationType).HasHeader("u");
            Property(x => x.RotationXType).HasOrder(Order.RotationFirstType).HasHeader("fi1");
            Property(x => x.RotationYType).HasOrder(Order.RotationSecondType).HasHeader("fi2");
            Property(x => x.RotationZType).HasOrder(Order.RotationType).HasHeader("fi");
            // Each translational stiffness uses the force-per-length unit configuration and each
            // translational resistance uses the force one. All of them use format 0.000, so
            // 12.3456 is written as 12.346.
            Property(x => x.TranslationXStiffness).HasOrder(Order.TranslationFirstStiffness).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasHeader("Stiffness u1 {unit}");
            Property(x => x.TranslationXResistance).HasOrder(Order.TranslationFirstResistance).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce)
                .HasHeader("Resistance u1 {unit}");
            Property(x => x.TranslationYStiffness).HasOrder(Order.TranslationSecondStiffness).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasHeader("Stiffness u2 {unit}");
            Property(x => x.TranslationYResistance).HasOrder(Order.TranslationSecondResistance).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce)
                .HasHeader("Resistance u2 {unit}");
            Property(x => x.TranslationZStiffness).HasOrder(Order.TranslationStiffness).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasHeader("Stiffness u {unit}");
            Property(x => x.TranslationZResistance).HasOrder(Order.TranslationResistance).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce)
                .HasHeader("Resistance u {unit}");
            // Rotational entries switch units: stiffnesses take the rotational-stiffness
            // configuration and resistances the torque configuration. Format and the {unit} header
            // pattern stay as for translations.
            Property(x => x.RotationXStiffness).HasOrder(Order.RotationFirstStiffness).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees)
                .HasHeader("Stiffness fi1 {unit}");
            Property(x => x.RotationXResistance).HasOrder(Order.RotationFirstResistance).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet)
                .HasHeader("Resistance fi1 {unit}");
            Property(x => x.RotationYStiffness).HasOrder(Order.RotationSecondStiffness).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees)
                .HasHeader("Stiffness fi2 {unit}");
            Property(x => x.RotationYResistance).HasOrder(Order.RotationSecondResistance).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet)
                .HasHeader("Resistance fi2 {unit}");
            Property(x => x.RotationZStiffness).HasOrder(Order.RotationStiffness).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees)
                .HasHeader("Stiffness fi {unit}");
            Property(x => x.RotationZResistance).HasOrder(Order.RotationResistance).HasFormat("0.000")
                .HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet)
                .HasHeader("Resistance fi {unit}");
            // ParentId sits last at Order value 23 and carries IsVersionedFrom 1.0.6 on the
            // property itself, apart from the 1.0.3 given for the type.
            Property(x => x.ParentId).HasOrder(Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(new Version(1,0,6));
        }

        #region Enums

        /// <summary>
        /// Supplies the numbers passed to HasOrder. Each member without an initializer is one more
        /// than the previous, so declaration order fixes the positions.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Numbering starts at 2, giving Members 3, Type 4, the six type columns 5 to 10, the
            /// twelve stiffness and resistance values 11 to 22 and ParentId 23.
            /// </summary>
            Name = 2,
            Members,
            Type,
            TranslationFirstType,
            TranslationSecondType,
            TranslationType,
            RotationFirstType,
            RotationSecondType,
            RotationType,
            TranslationFirstStiffness,
            TranslationFirstResistance,
            TranslationSecondStiffness,
            TranslationSecondResistance,
            TranslationStiffness,
            TranslationResistance,
            RotationFirstStiffness,
            RotationFirstResistance,
            RotationSecondStiffness,
            RotationSecondResistance,
            RotationStiffness,
            RotationResistance,
            ParentId,
        }

        #endregion
    }
}
