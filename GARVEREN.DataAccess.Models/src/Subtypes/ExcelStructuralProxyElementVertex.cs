using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Represents a vertex of a <c>proxy element</c>.
    /// </summary>
    public sealed class ExcelStructuralProxyElementVertex : ExcelModuleObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralProxyElementVertex"/> class.
        /// </summary>
        public ExcelStructuralProxyElementVertex()
        {
            // Needed for constructing it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralProxyElementVertex"/> class.
        /// </summary>
        /// <param name="proxyElement">The name of the underlying <c>proxy element</c>.</param>
        /// <param name="index">The index of this <c>vertex</c>.</param>
        /// <param name="x">The <c>x</c> value of this <c>vertex</c>.</param>
        /// <param name="y">The <c>y</c> value of this <c>vertex</c>.</param>
        /// <param name="z">The <c>z</c> value of this <c>vertex</c>.</param>
        public ExcelStructuralProxyElementVertex(string proxyElement, int index, Length x, Length y, Length z)
        {
            // Nothing is checked here; index uniqueness within a proxy element is not enforced by
            // this type.
            this.StructuralProxyElement = proxyElement;
            this.Index = index;
            // The coordinates are UnitsNet lengths, so they keep the unit they were created with
            // and are not converted here.
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Gets the name of the truss that this vertex belongs to.
        /// </summary>
        public string StructuralProxyElement { get; set; }

        /// <summary>
        /// Gets the index of this vertex.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets the value for the <c>x</c> coordinate of the node.
        /// </summary>
        public Length X { get; set; }

        /// <summary>
        /// Gets the value for the <c>y</c> coordinate of the node.
        /// </summary>
        public Length Y { get; set; }

        /// <summary>
        /// Gets the value for the <c>z</c> coordinate of the node.
        /// </summary>
        public Length Z { get; set; }
    }
}
