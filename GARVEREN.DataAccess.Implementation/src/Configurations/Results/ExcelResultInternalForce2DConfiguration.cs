/*
 * Describes how ExcelResultInternalForce2D is laid out on a worksheet named
 * "ResultInternalForce2DEdge" of type MultipleTables, with the type versioned from 2.2.0. The
 * constructor lists the dependency types, then gives each property an order number from the
 * private Order enum. The reference properties target those dependency types. The eight numeric
 * result columns get lower-case headers with a {unit} token and a per-length unit configuration
 * method. It follows the same pattern as ExcelResultInternalForce1DConfiguration but has no rib
 * reference.
 */
using System;
using GARVEREN.DataAccess.Implementation.Configurations;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Results;

internal sealed class ExcelResultInternalForce2DConfiguration : ExcelObjectConfiguration<ExcelResultInternalForce2D>
{
    public ExcelResultInternalForce2DConfiguration()
    {
        HasWorksheetName("ResultInternalForce2DEdge");
        IsVersionedFrom(new Version(major: 2, minor: 2, build: 0));

        HasWorksheetType(ExcelWorksheetType.MultipleTables);
        // There are three dependencies, matching the three HasReferenceTo targets below. Unlike
        // the 1D result configuration, there is no rib type here.
        HasDependencyOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralLoadCase), typeof(ExcelStructuralLoadCombination));

        Property(instance => instance.ResultOn).HasOrder((int)Order.ResultOn);
        // The header "2D member" replaces the property name. Edge, on the next line, has neither a
        // reference nor a unit.
        Property(instance => instance.Member2D).HasOrder((int)Order.Member2D).HasHeader("2D member").HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
        Property(instance => instance.Edge).HasOrder((int)Order.Edge);
        Property(instance => instance.ResultFor).HasOrder((int)Order.ResultFor);
        Property(instance => instance.LoadCase).HasOrder((int)Order.LoadCase).HasReferenceTo(typeof(ExcelStructuralLoadCase));
        Property(instance => instance.LoadCombination).HasOrder((int)Order.LoadCombination).HasReferenceTo(typeof(ExcelStructuralLoadCombination));
        Property(instance => instance.CombinationKey).HasOrder((int)Order.CombinationKey);
        // Section uses the same header and length unit method as in the 1D result configuration.
        // The result columns below use per-length methods instead.
        Property(instance => instance.Section).HasOrder((int)Order.Section).HasHeader("Section at {unit}").HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);
        Property(instance => instance.Index).HasOrder((int)Order.Index);
        // Mx, My and Mxy share the torque-per-length method, while Vx through Nxy share the
        // force-per-length method.
        Property(instance => instance.Mx).HasOrder((int)Order.Mx).HasHeader("mx {unit}").HasUnitConfiguration(ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
        Property(instance => instance.My).HasOrder((int)Order.My).HasHeader("my {unit}").HasUnitConfiguration(ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
        Property(instance => instance.Mxy).HasOrder((int)Order.Mxy).HasHeader("mxy {unit}").HasUnitConfiguration(ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
        Property(instance => instance.Vx).HasOrder((int)Order.Vx).HasHeader("vx {unit}").HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);
        Property(instance => instance.Vy).HasOrder((int)Order.Vy).HasHeader("vy {unit}").HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);
        Property(instance => instance.Nx).HasOrder((int)Order.Nx).HasHeader("nx {unit}").HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);
        Property(instance => instance.Ny).HasOrder((int)Order.Ny).HasHeader("ny {unit}").HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);
        Property(instance => instance.Nxy).HasOrder((int)Order.Nxy).HasHeader("nxy {unit}").HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);
    }

    /// <summary>
    /// Positions run from 1 to 17 without gaps, in call sequence. The CA1027 suppression reflects
    /// that these are plain positions rather than flags.
    /// </summary>
    private enum Order
    {
        #pragma warning disable CA1027

        ResultOn = 1,
        Member2D = 2,
        Edge = 3,
        ResultFor = 4,
        LoadCase = 5,
        LoadCombination = 6,
        CombinationKey = 7,
        Section = 8,
        Index = 9,
        Mx = 10,
        My = 11,
        Mxy = 12,
        Vx = 13,
        Vy = 14,
        Nx = 15,
        Ny = 16,
        Nxy = 17,

        #pragma warning restore CA1027
    }
}
