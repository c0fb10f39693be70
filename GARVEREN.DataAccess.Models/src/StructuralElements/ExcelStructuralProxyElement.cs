using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural 3D proxy element.
	/// </summary>
	public sealed class ExcelStructuralProxyElement : ExcelObjectBase
	{
		/// <summary>
		/// Gets or sets the vertices.
		/// </summary>
		public ExcelStructuralProxyElementVertex[] Vertices { get; set; }

		/// <summary>
		/// Gets or sets the faces.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelStructuralProxyElementFace[] Faces { get; set; }

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		public string Color { get; set; }

		/// <summary>
		/// Gets or sets the material.
		/// </summary>
		public string Material { get; set; }

		/// <summary>
		/// Gets or sets the layer.
		/// </summary>
		public string Layer { get; set; }
	}
}
