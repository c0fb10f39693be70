/*
 * Maps each face of a structural proxy element to a row on the StructuralProxyElementFaces
 * worksheet, versioned from 1.1.0. Each row holds a single reference to the owning element, an
 * index and a definition.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Configurations.Subtypes
{
    /// <summary>
    ///     Configures serializing <see cref="ExcelStructuralProxyElementFace" /> to an Excel worksheet.
    /// </summary>
    internal sealed class ExcelStructuralProxyElementFaceConfiguration : ExcelObjectConfiguration<ExcelStructuralProxyElementFace>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelStructuralProxyElementFaceConfiguration" /> class.
        /// </summary>
        public ExcelStructuralProxyElementFaceConfiguration()
        {
            IsVersionedFrom(new Version(1,1,0));
            HasWorksheetName("StructuralProxyElementFaces");
            // Dependencies cover the proxy element, which StructuralProxyElement references, and
            // the vertex type.
            HasDependencyOn(typeof(ExcelStructuralProxyElement), typeof(ExcelStructuralProxyElementVertex));
            Property(x => x.StructuralProxyElement)
                .HasOrder(Order.StructuralProxyElement)
                .HasReferenceTo(typeof(ExcelStructuralProxyElement), ReferencesMode.Single);
            // Format 0 writes the index as a whole number, so 2 appears as 2 with no decimal part.
            Property(x => x.Index)
                .HasOrder(Order.Index)
                .HasFormat("0");
            Property(x => x.Definition)
                .HasOrder(Order.Definition);
        }

        #region Enums

        private enum Order
        {
            StructuralProxyElement = 1,
            Index,
            Definition
        }

        #endregion
    }
}
