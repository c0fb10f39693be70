/*
 * Configures proxy elements with a type-level starting version of 1.1.0, a dependency on material
 * records, and material, color and layer ordered as 2, 3 and 4.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelStructuralProxyElementConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralProxyElement>
    {
        public ExcelStructuralProxyElementConfiguration()
        {
            // Applies to the type as a whole, as in the storey configuration.
            IsVersionedFrom(new Version(1, 1, 0));
            HasDependencyOn(typeof(ExcelStructuralMaterial));
            Property(instance => instance.Material)
                .HasOrder((int)Order.Material)
                .HasReferenceTo(typeof(ExcelStructuralMaterial));
            Property(instance => instance.Color)
                .HasOrder((int)Order.Color);
            Property(instance => instance.Layer)
                .HasOrder((int)Order.Layer);
        }

        /// <summary>
        /// Only Material is a reference; Color and Layer carry no header.
        /// </summary>
        private enum Order
        {
            Material = 2,
            Color = 3,
            Layer = 4
        }

    }
}
