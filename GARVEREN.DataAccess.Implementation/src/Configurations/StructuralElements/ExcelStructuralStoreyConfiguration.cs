/*
 * Configures storeys with a type-level starting version of 1.0.5 and a single height level
 * property.
 */
using System;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelStructuralStoreyConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralStorey>
    {
        public ExcelStructuralStoreyConfiguration()
        {
            IsVersionedFrom(new Version(1, 0, 5));
            // The order is the literal 2 because this class has no Order enum.
            Property(x => x.HeightLevel)
                .HasOrder(2)
                .HasHeader("Height level {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);
        }
    }
}
