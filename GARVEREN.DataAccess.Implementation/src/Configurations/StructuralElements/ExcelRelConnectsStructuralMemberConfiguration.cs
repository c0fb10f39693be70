/*
 * Sets up the column layout for structural-member connection records, each tied to a single curve
 * member at a position. The constructor declares the curve-member type as the only dependency. It
 * then configures, in order, the member reference, the position, six degree-of-freedom types, six
 * stiffnesses with their units, and a parent ID column tied to a version.
 */
using System;

using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Attributes;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelRelConnectsStructuralMemberConfiguration
        : ExcelObjectCommonConfiguration<ExcelRelConnectsStructuralMember>
    {
        /// <summary>
        /// The order numbers run without gaps from 2 to 16, so 1 is not assigned here. Any new
        /// member needs a value that is not already used in this enum.
        /// </summary>
        private enum Order
        {
            // Note! 
            //   - starting from 1
            //   - these values must be unique
            Member = 2,
            Position = 3,
            TranslationXType = 4,
            TranslationYType = 5,
            TranslationZType = 6,
            RotationXType = 7,
            RotationYType = 8,
            RotationZType = 9,
            TranslationXStiffness = 10,
            TranslationYStiffness = 11,
            TranslationZStiffness = 12,
            RotationXStiffness = 13,
            RotationYStiffness = 14,
            RotationZStiffness = 15,
            ParentId = 16,
        }

        private const string stiffnessFormat = "0.000000";

        public ExcelRelConnectsStructuralMemberConfiguration()
            : base()
        {
            // ExcelStructuralCurveMember is the only type referenced in this file, so it is the
            // only dependency listed.
            HasDependencyOn(typeof(ExcelStructuralCurveMember));

            // The member reference is set up like Node in the rigid-member configuration: single
            // mode with a ';' separator.
            Property(x => x.Member).HasOrder((int)Order.Member).HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Single, ';');
            // Position has only an order number and no header or unit.
            Property(x => x.Position).HasOrder((int)Order.Position);
            Property(x => x.TranslationXType).HasOrder((int)Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder((int)Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder((int)Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder((int)Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder((int)Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder((int)Order.RotationZType).HasHeader("fiz");

            // Translation stiffness here uses the force-per-length configuration. The rigid-member
            // configuration uses the pressure configuration for the same columns, so the two files
            // are not interchangeable.
            Property(x => x.TranslationXStiffness).HasOrder((int)Order.TranslationXStiffness).HasHeader("Stiffness X {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationYStiffness).HasOrder((int)Order.TranslationYStiffness).HasHeader("Stiffness Y {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationZStiffness).HasOrder((int)Order.TranslationZStiffness).HasHeader("Stiffness Z {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            // Rotation stiffness uses the rotational stiffness configuration, not the per-length
            // variant used in the rigid-member file.
            Property(x => x.RotationXStiffness).HasOrder((int)Order.RotationXStiffness).HasHeader("Stiffness Fix {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationYStiffness).HasOrder((int)Order.RotationYStiffness).HasHeader("Stiffness Fiy {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationZStiffness).HasOrder((int)Order.RotationZStiffness).HasHeader("Stiffness Fiz {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            // ParentId is the only property here passed to IsVersionedFrom, with version 1.0.6. It
            // also takes the highest order number, 16.
            Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(new Version(1, 0, 6));
        }
    }
}
