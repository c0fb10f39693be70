/*
 * Configures spreadsheet columns for ExcelStructuralSurfaceActionFree objects, giving each
 * property an order from the Order enum and, where needed, a header, format, unit configuration,
 * version, reference or compatibility rules. The action references an ExcelStructuralLoadCase,
 * which is declared as a dependency before any property is set up. Q is a composite load
 * definition read as text. Its value and index parts repeat its header and unit labels but are
 * excluded from import and export. Validity, its range and LocalZDirection are versioned from
 * 2.3.0, and CoordinateSystem compatibilities are resolved once at construction.
 */
using System;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads;

// General properties
internal sealed class ExcelStructuralSurfaceActionFreeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceActionFree>
{
    private enum Order
    {
        /// <summary>
        /// Values run from Direction at 2 up to Location at 16; Q is 5 even though it is configured
        /// last, so position follows these numbers, not the order of calls in the constructor.
        /// </summary>
        Direction = 2,
        Type,
        Distribution,
        Q,
        LoadCase,
        Validity,
        ValidityFrom,
        ValidityTo,
        LocalZDirection,
        CoordinatesX,
        CoordinatesY,
        CoordinatesZ,
        EdgeShapes,
        CoordinateSystem,
        Location,
    }

    /// <summary>
    /// Initializes a new instance of <see cref="ExcelObjectConfiguration{ExcelStructuralSurfaceActionFree}"/>.
    /// </summary>
    public ExcelStructuralSurfaceActionFreeConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
    {
        // Required because LoadCase below is a reference to ExcelStructuralLoadCase.
        HasDependencyOn(typeof(ExcelStructuralLoadCase));

        // load case must be before actions!
        Property(x => x.Direction)
            .HasOrder((int)Order.Direction);
        Property(x => x.Type)
            .HasOrder((int)Order.Type);
        Property(x => x.Distribution)
            .HasOrder((int)Order.Distribution);
        Property(x => x.LoadCase)
            .HasOrder((int)Order.LoadCase)
            .HasReferenceTo(typeof(ExcelStructuralLoadCase));
        // Validity and the three properties after it carry IsVersionedFrom 2.3.0; none of the
        // other properties here set a version.
        Property(x => x.Validity)
            .HasOrder((int)Order.Validity)
            .HasHeader("Validity")
            .IsVersionedFrom(new Version(2, 3, 0));
        // The from and to bounds are single lengths in metres or feet, shown with three decimals,
        // so a value of 1.5 appears as 1.500.
        Property(x => x.ValidityFrom)
            .HasOrder((int)Order.ValidityFrom)
            .HasHeader("Validity from {unit}")
            .HasFormat("0.000")
            .IsVersionedFrom(new Version(2, 3, 0))
            .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);
        Property(x => x.ValidityTo)
            .HasOrder((int)Order.ValidityTo)
            .HasHeader("Validity to {unit}")
            .HasFormat("0.000")
            .IsVersionedFrom(new Version(2, 3, 0))
            .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);
        Property(x => x.LocalZDirection)
            .HasOrder((int)Order.LocalZDirection)
            .HasHeader("Local Z direction")
            .IsVersionedFrom(new Version(2, 3, 0));
        // Each coordinate property is an array of lengths; X, Y and Z share the same metre and
        // foot array configuration.
        Property(x => x.CoordinatesX)
            .HasOrder((int)Order.CoordinatesX)
            .HasHeader("Coordinate X {unit}")
            .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
        Property(x => x.CoordinatesY)
            .HasOrder((int)Order.CoordinatesY)
            .HasHeader("Coordinate Y {unit}")
            .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
        Property(x => x.CoordinatesZ)
            .HasOrder((int)Order.CoordinatesZ)
            .HasHeader("Coordinate Z {unit}")
            .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
        // Edges are read as a string rather than as the property's own type.
        Property(x => x.EdgeShapes)
            .HasOrder((int)Order.EdgeShapes)
            .HasHeader("Edges")
            .ShouldBeReadAs(typeof(string));
        // Rules registered for CoordinateSystem on this type are fetched once from the injected
        // resolver; nameof ties the lookup to the property name.
        Property(x => x.CoordinateSystem)
            .HasOrder((int)Order.CoordinateSystem)
            .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralSurfaceActionFree), nameof(ExcelStructuralSurfaceActionFree.CoordinateSystem)));
        Property(x => x.Location)
            .HasOrder((int)Order.Location);
        // Q's unit configuration only sets the header labels, kN/m2 for metric and k/ft2 for
        // imperial, with no selector or converter, and the whole value is read as a string.
        Property(x => x.Q)
            .HasOrder((int)Order.Q)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<ExcelStructuralSurfaceActionFreeLoadDefinition> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"))
            .ShouldBeReadAs(typeof(string));

        // ValueFirst to ValueThird are nullable pressures that repeat Q's header and unit labels
        // but are switched off for both export and import.
        Property(x => x.Q.ValueFirst)
            .ShouldExport(false)
            .ShouldImport(false)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<UnitsNet.Pressure?> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
        Property(x => x.Q.ValueSecond)
            .ShouldExport(false)
            .ShouldImport(false)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<UnitsNet.Pressure?> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
        Property(x => x.Q.ValueThird)
            .ShouldExport(false)
            .ShouldImport(false)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<UnitsNet.Pressure?> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
        // IndexFirst to IndexThird are nullable ints set up the same way, pressure labels
        // included, and are likewise excluded from export and import.
        Property(x => x.Q.IndexFirst)
            .ShouldExport(false)
            .ShouldImport(false)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<int?> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
        Property(x => x.Q.IndexSecond)
            .ShouldExport(false)
            .ShouldImport(false)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<int?> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
        Property(x => x.Q.IndexThird)
            .ShouldExport(false)
            .ShouldImport(false)
            .HasHeader("q {unit}")
            .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<int?> unitConfig) => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
    }
}
