/*
 * Describes the properties of an ExcelStructuralCurveEdge to the shared base. It declares
 * dependencies on surface members and point connections. A single 2D member reference, a
 * multiple-node reference, a segment list read as a string, and a versioned ParentId are ordered
 * through the private Order enum.
 */
using GARVEREN.DataAccess.Models.StructuralElements;
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelStructuralCurveEdgeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveEdge>
    {
        public ExcelStructuralCurveEdgeConfiguration()
        {
            HasDependencyOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralPointConnection));

            Property(x => x.Member2D).HasOrder((int)Order.Member2D).HasHeader("2D Member").HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
            // ReferencesMode.Multiple lets Nodes hold several point connections.
            Property(x => x.Nodes).HasOrder((int)Order.Nodes).HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);
            // Segments is read as a string.
            Property(x => x.Segments).HasOrder((int)Order.Segments).ShouldBeReadAs(typeof(string));
            Property(x => x.ParentId).HasOrder((int)Order.ParentId).HasHeader("Parent ID").IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Member2D is 2, Nodes 3, Segments 4 and ParentId 5.
        /// </summary>
        private enum Order
        {
            Member2D = 2,
            Nodes,
            Segments,
            ParentId
        }
    }
}
