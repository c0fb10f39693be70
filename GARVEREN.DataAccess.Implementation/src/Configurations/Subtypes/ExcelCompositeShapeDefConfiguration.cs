/*
 * Maps a composite cross-section shape onto a worksheet: a name followed by variable sets of
 * polygon contour and material columns, each header numbered through an {index} token.
 */
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;

namespace GARVEREN.DataAccess.Implementation.Configurations.Subtypes
{
    /// <summary>
    ///     Configures serializing <see cref="ExcelCompositeShapeDef" /> to an Excel worksheet.
    /// </summary>
    internal sealed class ExcelCompositeShapeDefConfiguration : ExcelObjectConfiguration<ExcelCompositeShapeDef>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelCompositeShapeDefConfiguration" /> class.
        /// </summary>
        public ExcelCompositeShapeDefConfiguration()
        {
            HasDependencyOn(typeof(ExcelStructuralMaterial), typeof(ExcelStructuralCrossSection));
            Property(x => x.Name).HasOrder(Order.Name);
            // Contours are read back as a string array and use IsVariable(true, false), while
            // Materials below use (true, true).
            Property(x => x.PolygonContours).HasOrder(Order.PolygonContours).HasHeader("Polygon contour {index}")
                .IsVariable(true, false).ShouldBeReadAs(typeof(string[]));
            // Materials hold multiple references to structural materials, which is why that type
            // appears among the dependencies.
            Property(x => x.Materials).HasOrder(Order.Materials).HasHeader("Material name {index}")
                .HasReferenceTo(typeof(ExcelStructuralMaterial), ReferencesMode.Multiple)
                .IsVariable(true, true);
        }

        #region Enums

        private enum Order
        {
            Name = 1,
            PolygonContours,
            Materials
        }

        #endregion
    }
}
