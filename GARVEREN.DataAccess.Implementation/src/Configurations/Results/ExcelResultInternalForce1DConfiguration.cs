/*
 * Describes how ExcelResultInternalForce1D is laid out on a worksheet of type MultipleTables, and
 * marks the whole type as versioned from 2.1.0. The constructor first declares the types this one
 * depends on, then configures each property with an order number from the private Order enum. The
 * reference properties point at those same dependency types. Each numeric result column gets a
 * header carrying a {unit} token and a unit configuration method from the base class. No worksheet
 * name is set here.
 */
using System;
using GARVEREN.DataAccess.Implementation.Configurations;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Results;

internal sealed class ExcelResultInternalForce1DConfiguration : ExcelObjectConfiguration<ExcelResultInternalForce1D>
{
    public ExcelResultInternalForce1DConfiguration()
    {
        IsVersionedFrom(new Version(major: 2, minor: 1, build: 0));

        HasWorksheetType(ExcelWorksheetType.MultipleTables);
        // These four types are exactly the HasReferenceTo targets below. Keep the two lists
        // matching whenever a reference is added or removed.
        HasDependencyOn(typeof(ExcelStructuralCurveMember), typeof(ExcelStructuralCurveMemberRib), typeof(ExcelStructuralLoadCase), typeof(ExcelStructuralLoadCombination));

        Property(instance => instance.ResultOn).HasOrder((int)Order.ResultOn);
        Property(instance => instance.Member).HasOrder((int)Order.Member).HasReferenceTo(typeof(ExcelStructuralCurveMember));
        Property(instance => instance.MemberRib).HasOrder((int)Order.MemberRib).HasReferenceTo(typeof(ExcelStructuralCurveMemberRib));
        Property(instance => instance.ResultFor).HasOrder((int)Order.ResultFor);
        Property(instance => instance.LoadCase).HasOrder((int)Order.LoadCase).HasReferenceTo(typeof(ExcelStructuralLoadCase));
        Property(instance => instance.LoadCombination).HasOrder((int)Order.LoadCombination).HasReferenceTo(typeof(ExcelStructuralLoadCombination));
        Property(instance => instance.CombinationKey).HasOrder((int)Order.CombinationKey);
        // The {unit} token in each header is paired with a unit configuration method. The three
        // force columns share one method, and the three moment columns share another.
        Property(instance => instance.Section).HasOrder((int)Order.Section).HasHeader("Section at {unit}").HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);
        Property(instance => instance.Index).HasOrder((int)Order.Index);
        Property(instance => instance.N).HasOrder((int)Order.N).HasHeader("N {unit}").HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);
        Property(instance => instance.Vy).HasOrder((int)Order.Vy).HasHeader("Vy {unit}").HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);
        Property(instance => instance.Vz).HasOrder((int)Order.Vz).HasHeader("Vz {unit}").HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);
        Property(instance => instance.Mx).HasOrder((int)Order.Mx).HasHeader("Mx {unit}").HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);
        Property(instance => instance.My).HasOrder((int)Order.My).HasHeader("My {unit}").HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);
        Property(instance => instance.Mz).HasOrder((int)Order.Mz).HasHeader("Mz {unit}").HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);
    }

    /// <summary>
    /// Positions run from 1 to 15 without gaps, in the same sequence as the calls. CA1027 is
    /// suppressed because these values are positions, not flags to combine.
    /// </summary>
    private enum Order
    {
        #pragma warning disable CA1027

        ResultOn = 1,
        Member = 2,
        MemberRib = 3,
        ResultFor = 4,
        LoadCase = 5,
        LoadCombination = 6,
        CombinationKey = 7,
        Section = 8,
        Index = 9,
        N = 10,
        Vy = 11,
        Vz = 12,
        Mx = 13,
        My = 14,
        Mz = 15,

        #pragma warning restore CA1027
    }
}
