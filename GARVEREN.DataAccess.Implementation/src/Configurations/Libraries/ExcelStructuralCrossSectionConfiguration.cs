/*
 * Configures how ExcelStructuralCrossSection objects map onto spreadsheet columns. The constructor
 * registers each property with an order value from ColumnOrder and, where needed, a header, number
 * format, unit configuration, reference target or compatibility rules. Material is a single
 * reference to ExcelStructuralMaterial, so that type is declared as a dependency first. The
 * section constants use metric and imperial unit pairs, with the Iw pair built inline for
 * sixth-power units. FormCode compatibilities come from the injected resolver once, at
 * construction.
 */
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Libraries;

namespace GARVEREN.DataAccess.Implementation.Configurations.Libraries;

// General properties
internal sealed class ExcelStructuralCrossSectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCrossSection>
{
    // general props
    private enum ColumnOrder
    {
        /// <summary>
        /// Order values start at 2 and rise by one per member, so CrossSectionType is 3 and
        /// CrossSectionalPropertiesWplz is 15; inserting a member here shifts every later value by
        /// one.
        /// </summary>
        Material = 2,
        CrossSectionType,
        Shape,
        Parameters,
        Profile,
        FormCode,
        DescriptionId,
        CrossSectionalPropertiesA,
        CrossSectionalPropertiesIy,
        CrossSectionalPropertiesIz,
        CrossSectionalPropertiesIt,
        CrossSectionalPropertiesIw,
        CrossSectionalPropertiesWply,
        CrossSectionalPropertiesWplz,
    }

    /// <summary>
    /// Initializes a new instance of <see cref="ExcelObjectConfiguration{T}"/>.
    /// </summary>
    public ExcelStructuralCrossSectionConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
    {
        // Needed because Material below references ExcelStructuralMaterial; both calls name the
        // same type.
        HasDependencyOn(typeof(ExcelStructuralMaterial));

        Property(x => x.Material)
            .HasOrder((int)ColumnOrder.Material)
            .HasReferenceTo(typeof(ExcelStructuralMaterial), ReferencesMode.Single);
        Property(x => x.CrossSectionType)
            .HasOrder((int)ColumnOrder.CrossSectionType)
            .HasHeader("Cross-section Type");
        Property(x => x.Shape)
            .HasOrder((int)ColumnOrder.Shape);
        // Parameters is an array of lengths configured in millimetres and inches rather than
        // metres and feet; the {unit} token in the header goes with the labels from that
        // configuration.
        Property(x => x.Parameters)
            .HasOrder((int)ColumnOrder.Parameters)
            .HasHeader("Parameters {unit}")
            .HasUnitConfiguration(ConfigureLengthUnitArrayWithMillimetersAndInches);
        Property(x => x.Profile)
            .HasOrder((int)ColumnOrder.Profile);
        // The resolver is queried once, here, for the rules registered against this type and
        // property, and nameof keeps the property name in step with a rename.
        Property(x => x.FormCode)
            .HasOrder((int)ColumnOrder.FormCode)
            .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCrossSection), nameof(ExcelStructuralCrossSection.FormCode)));
        Property(x => x.DescriptionId)
            .HasOrder((int)ColumnOrder.DescriptionId)
            .HasHeader("Description ID of the profile");
        // The format 0.000 shows three decimals, so 12.3456 appears as 12.346; every section
        // constant below repeats this format.
        Property(x => x.CrossSectionalPropertiesA)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesA)
            .HasHeader("A {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureAreaUnitWithSquareMetersAndSquareFeet);
        // Iy, Iz and It share one fourth-power unit configuration, in metres and in feet.
        Property(x => x.CrossSectionalPropertiesIy)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesIy)
            .HasHeader("Iy {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth);
        Property(x => x.CrossSectionalPropertiesIz)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesIz)
            .HasHeader("Iz {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth);
        Property(x => x.CrossSectionalPropertiesIt)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesIt)
            .HasHeader("It {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth);
        // Unlike the other constants, Iw gets its unit pair built inline below rather than through
        // a shared configure method.
        Property(x => x.CrossSectionalPropertiesIw)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesIw)
            .HasHeader("Iw {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(unitConfig =>
            {
                // The selector reads the value in m^6 and yields null when the quantity is null;
                // the converter returns null for a null input and otherwise builds the quantity,
                // so 2.5 becomes 2.5 m^6, labelled [m6].
                unitConfig.HasMetricUnit(unit => unit?.MetersToTheSixth,
                                         value => value is null ? default(UnitsNet.WarpingMomentOfInertia?) : UnitsNet.WarpingMomentOfInertia.FromMetersToTheSixth((double)value),
                                         "[m6]");
                // Same pattern for the imperial side in ft^6, labelled [ft6], with null again
                // passing through as null instead of reaching the double cast.
                unitConfig.HasImperialUnit(unit => unit?.FeetToTheSixth,
                                           value => value is null ? default(UnitsNet.WarpingMomentOfInertia?) : UnitsNet.WarpingMomentOfInertia.FromFeetToTheSixth((double)value),
                                           "[ft6]");
            });
        // Wply and Wplz share the cubic-metre and cubic-foot volume configuration.
        Property(x => x.CrossSectionalPropertiesWply)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesWply)
            .HasHeader("Wply {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureVolumeUnitWithCubicMetersAndCubicFeet);
        Property(x => x.CrossSectionalPropertiesWplz)
            .HasOrder((int)ColumnOrder.CrossSectionalPropertiesWplz)
            .HasHeader("Wplz {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureVolumeUnitWithCubicMetersAndCubicFeet);
    }
}
