/*
 * Maps each vertex of a structural proxy element to a row on the StructuralProxyElementVertices
 * worksheet, versioned from 1.1.0. Each row holds a single reference to its element, an index, and
 * X, Y and Z coordinates in length units.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Configurations.Subtypes
{
    /// <summary>
    ///     Configures serializing <see cref="ExcelStructuralProxyElementVertex" /> to an Excel worksheet.
    /// </summary>
    internal sealed class ExcelStructuralProxyElementVertexConfiguration : ExcelObjectConfiguration<ExcelStructuralProxyElementVertex>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelStructuralProxyElementVertexConfiguration" /> class.
        /// </summary>
        public ExcelStructuralProxyElementVertexConfiguration()
        {
            IsVersionedFrom(new Version(1,1,0));
            HasWorksheetName("StructuralProxyElementVertices");
            // Of the configurations here, only this one sets the worksheet type, choosing
            // MultipleTables.
            HasWorksheetType(ExcelWorksheetType.MultipleTables);
            HasDependencyOn(typeof(ExcelStructuralProxyElement));
            Property(instance => instance.StructuralProxyElement).HasOrder(Order.StructuralProxyElement)
                .HasReferenceTo(typeof(ExcelStructuralProxyElement), ReferencesMode.Single);
            // Format 0 keeps the index a whole number.
            Property(instance => instance.Index).HasOrder(Order.Index).HasFormat("0");
            // Coordinates use the length unit configuration and three decimals, so 1.23456 becomes
            // 1.235, and the {unit} token sits in the header.
            Property(instance => instance.X).HasOrder(Order.X).HasHeader("X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet).HasFormat("0.000");
            Property(instance => instance.Y).HasOrder(Order.Y).HasHeader("Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet).HasFormat("0.000");
            Property(instance => instance.Z).HasOrder(Order.Z).HasHeader("Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet).HasFormat("0.000");
        }

        #region Enums

        /// <summary>
        /// Order starts at 1, giving StructuralProxyElement 1, Index 2 and X, Y, Z 3 to 5.
        /// </summary>
        private enum Order
        {
            StructuralProxyElement = 1,
            Index,
            X,
            Y,
            Z
        }

        #endregion
    }
}
