/*
 * Configures spreadsheet columns for ExcelStructuralSurfaceActionThermal objects, and the type as
 * a whole is versioned from 1.0.7. Each property gets an order from the Order enum. The two
 * temperatures use a Celsius and Fahrenheit unit configuration with a two-decimal format. The
 * member, region and load case properties reference types that are each declared as dependencies
 * before any property is configured.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads;

// General properties
internal sealed class ExcelStructuralSurfaceActionThermalConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceActionThermal>
{
    private enum Order
    {
        /// <summary>
        /// Orders run from Variation at 2 to ParentId at 8.
        /// </summary>
        Variation = 2,
        Value1,
        Value2,
        Member2D,
        Member2DRegion,
        LoadCase,
        ParentId,
    }

    /// <summary>
    /// Initializes a new instance of <see cref="ExcelObjectConfiguration{T}"/>.
    /// </summary>
    public ExcelStructuralSurfaceActionThermalConfiguration()
    {
        // The version applies to the whole object type rather than to a single property.
        IsVersionedFrom(new Version(1, 0, 7));
        
        // One dependency for each type referenced below: the surface member, the member region and
        // the load case.
        HasDependencyOn(typeof(ExcelStructuralSurfaceMember));
        HasDependencyOn(typeof(ExcelStructuralSurfaceMemberRegion));
        HasDependencyOn(typeof(ExcelStructuralLoadCase));

        Property(x => x.Variation)
            .HasOrder((int)Order.Variation);
        // Temperatures show two decimals, so 21.456 appears as 21.46.
        Property(x => x.Value1)
            .HasOrder((int)Order.Value1)
            .HasFormat("0.00")
            .HasHeader("TempT {unit}")
            .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
        Property(x => x.Value2)
            .HasOrder((int)Order.Value2)
            .HasFormat("0.00")
            .HasHeader("TempB {unit}")
            .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
        Property(x => x.Member2D)
            .HasOrder((int)Order.Member2D)
            .HasHeader("2D Member")
            .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
        Property(x => x.Member2DRegion)
            .HasOrder((int)Order.Member2DRegion)
            .HasHeader("2D Member Region")
            .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion));
        Property(x => x.LoadCase)
            .HasOrder((int)Order.LoadCase)
            .HasReferenceTo(typeof(ExcelStructuralLoadCase));
        // ParentId is a plain ordered column with no reference, unlike the three properties above
        // it.
        Property(x => x.ParentId)
            .HasOrder((int)Order.ParentId);
    }
}
