/*
 * Declares how a rigid link between point connections is laid out on an Excel worksheet. The
 * constructor records a dependency on the point-connection type, then maps node references, hinge
 * position, six degree-of-freedom type columns and their stiffness and resistance values. Each of
 * these takes its order from the private Order enum. All stiffness and resistance columns share
 * one six-decimal format, and units follow a force, force-per-length, torque and
 * rotational-stiffness split between translations and rotations.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    /// <summary>
    ///     Configures serializing <see cref="ExcelRelConnectsRigidLink" /> to an Excel worksheet.
    /// </summary>
    internal sealed class ExcelRelConnectsRigidLinkConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsRigidLink>
    {
        #region Constants

        /// <summary>
        /// Six-decimal custom format shared by every stiffness and resistance column below, so
        /// 0.0001234 is written as 0.000123.
        /// </summary>
        private const String stiffnessFormat = "0.000000";

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelRelConnectsRigidLinkConfiguration" /> class.
        /// </summary>
        public ExcelRelConnectsRigidLinkConfiguration()
        {
            // The dependency matches the type that Nodes references.
            HasDependencyOn(typeof(ExcelStructuralPointConnection));

            // Nodes uses ReferencesMode.Multiple against point connections and, unlike the other
            // properties here, sets no header.
            Property(x => x.Nodes).HasOrder(Order.Nodes).HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);
            Property(x => x.HingesPosition).HasOrder(Order.HingesPosition).HasHeader("Hinge position");
            // Headers ux, uy, uz and fix, fiy, fiz tie each type column to its axis by letter,
            // unlike the numbered u1, u2, u headers of the rigid cross.
            Property(x => x.TranslationXType).HasOrder(Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder(Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder(Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder(Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder(Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder(Order.RotationZType).HasHeader("fiz");
            // The stiffness chains come first in code but do not set the column sequence.
            // TranslationXStiffness gets Order 10 and TranslationXResistance, configured further
            // down, gets 11, so stiffness and resistance alternate per axis.
            Property(x => x.TranslationXStiffness).HasOrder(Order.TranslationXStiffness).HasHeader("Stiffness X {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationYStiffness).HasOrder(Order.TranslationYStiffness).HasHeader("Stiffness Y {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationZStiffness).HasOrder(Order.TranslationZStiffness).HasHeader("Stiffness Z {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            // Rotational stiffnesses take the rotational-stiffness unit configuration, and their
            // resistances below take torque.
            Property(x => x.RotationXStiffness).HasOrder(Order.RotationXStiffness).HasHeader("Stiffness Fix {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationYStiffness).HasOrder(Order.RotationYStiffness).HasHeader("Stiffness Fiy {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationZStiffness).HasOrder(Order.RotationZStiffness).HasHeader("Stiffness Fiz {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            // Resistances reuse stiffnessFormat, so they also print six decimals, and
            // translational ones take the force unit configuration.
            Property(x => x.TranslationXResistance).HasOrder(Order.TranslationXResistance).HasHeader("Resistance X {unit}")
                .HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);
            Property(x => x.TranslationYResistance).HasOrder(Order.TranslationYResistance).HasHeader("Resistance Y {unit}")
                .HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);
            Property(x => x.TranslationZResistance).HasOrder(Order.TranslationZResistance).HasHeader("Resistance Z {unit}")
                .HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);
            Property(x => x.RotationXResistance).HasOrder(Order.RotationXResistance).HasHeader("Resistance Fix {unit}")
                .HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);
            Property(x => x.RotationYResistance).HasOrder(Order.RotationYResistance).HasHeader("Resistance Fiy {unit}")
                .HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);
            Property(x => x.RotationZResistance).HasOrder(Order.RotationZResistance).HasHeader("Resistance Fiz {unit}")
                .HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);
        }

        #region Enums

        /// <summary>
        /// Numbers passed to HasOrder, each implicit member one more than the one before it.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Starting at 2 gives Nodes 2, HingesPosition 3, the type columns 4 to 9 and the
            /// stiffness and resistance pairs 10 to 21, ending with RotationZResistance at 21.
            /// </summary>
            Nodes = 2,
            HingesPosition,
            TranslationXType,
            TranslationYType,
            TranslationZType,
            RotationXType,
            RotationYType,
            RotationZType,
            TranslationXStiffness,
            TranslationXResistance,
            TranslationYStiffness,
            TranslationYResistance,
            TranslationZStiffness,
            TranslationZResistance,
            RotationXStiffness,
            RotationXResistance,
            RotationYStiffness,
            RotationYResistance,
            RotationZStiffness,
            RotationZResistance,
        }

        #endregion
    }
}
