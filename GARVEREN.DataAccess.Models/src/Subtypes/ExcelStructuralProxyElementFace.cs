using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Represents a face of a <c>proxy element</c> without any material.
    /// Proxy elements are non-structural members similar to Metal Decking.
    /// </summary>
    public sealed class ExcelStructuralProxyElementFace : ExcelModuleObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralProxyElementFace"/> class.
        /// </summary>
        public ExcelStructuralProxyElementFace()
        {
            // Needed for constructing it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralProxyElementFace"/> class.
        /// </summary>
        /// <param name="proxyElement">The name of the underlying <c>proxy element</c>.</param>
        /// <param name="index">The index of this <c>face</c>.</param>
        /// <param name="definition">A blank space separated list with identifiers of the truss nodes that the <c>face</c> uses.</param>
        public ExcelStructuralProxyElementFace(string proxyElement, int index, string definition)
        {
            // The values are stored as given; none are checked here.
            this.StructuralProxyElement = proxyElement;
            this.Index = index;
            // The definition is space-separated identifier text; it is not parsed here.
            this.Definition = definition;
        }

        /// <summary>
        /// Gets the name of the truss that this vertex belongs to.
        /// </summary>
        public string StructuralProxyElement { get; set; }

        /// <summary>
        /// Gets the index of this face.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets the list of the three <c>vertices</c> used in this proxy element.
        /// </summary>
        public string Definition { get; set; }
    }
}
