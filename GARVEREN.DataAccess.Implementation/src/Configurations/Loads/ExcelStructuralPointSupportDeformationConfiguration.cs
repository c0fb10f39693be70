/*
 * Configures the point support deformation sheet, which has an explicit sheet name and is
 * versioned from 2.2.0. Each row references a point support and a load case, and those two types
 * are also declared as dependencies. It has a direction, a translation value and a rotation value,
 * each with its own unit configuration.
 */
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal sealed class ExcelStructuralPointSupportDeformationConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralPointSupportDeformation>
    {
        /// <summary>
        /// Positions run from 2 to 6: PointSupport 2, Direction 3, Translation 4, Rotation 5,
        /// LoadCase 6.
        /// </summary>
        private enum Order
        {
            PointSupport = 2,
            Direction = PointSupport + 1,
            Translation = Direction + 1,
            Rotation = Translation + 1,
            LoadCase = Rotation + 1
        }

        public ExcelStructuralPointSupportDeformationConfiguration() : base()
        {
            // The version applies to the whole sheet, not to a single column.
            IsVersionedFrom(new Version(2, 2, 0));
            HasDependencyOn(
                typeof(ExcelStructuralPointSupport),
                typeof(ExcelStructuralLoadCase));

            HasWorksheetName("StructuralPointSupportDef");

            Property(instance => instance.PointSupport)
                .HasOrder(Order.PointSupport)
                .HasReferenceTo(typeof(ExcelStructuralPointSupport));

            Property(instance => instance.Direction)
                .HasOrder(Order.Direction);

            // Format "0" shows both translation and rotation as whole numbers in whichever unit
            // the unit configuration picks.
            Property(instance => instance.Translation)
                .HasOrder(Order.Translation)
                .HasHeader("Translation value {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(instance => instance.Rotation)
                .HasOrder(Order.Rotation)
                .HasHeader("Rotation value {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureAngleUnitWithMilliradiansAndDegrees);

            Property(instance => instance.LoadCase)
                .HasOrder(Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase));
        }
    }
}
