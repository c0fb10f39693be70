/*
 * Configures the point-moment sheet by reusing all of the point-load base columns with Torque
 * values and moment directions, then gives Value its torque unit configuration.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads;

internal sealed class ExcelStructuralPointMomentConfiguration : ExcelStructuralPointLoadBaseConfiguration<ExcelStructuralPointMoment, Torque, ExcelMomentDirection>
{
    public ExcelStructuralPointMomentConfiguration() : base()
    {
        Property(x => x.Value).HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);
    }
}
