using GARVEREN.DataAccess.Models.Interfaces;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural surface connection.
	/// </summary>
	public sealed class ExcelStructuralSurfaceConnection : ExcelObjectBase, IExcelHasSubsoil
	{
		#region 2D Structural Surface Connection Exclusive

		/// <summary>
		/// Gets or sets the 2D structural surface member (wall/slab) name.
		/// </summary>
		public string Member2D { get; set; }

		/// <summary>
		/// Gets or sets the 2D structural surface member (wall/slab) region name.
		/// </summary>
		public string Member2DRegion { get; set; }

		#endregion

		#region Points / 2D Surface Connection

		/// <summary>
		/// Gets or sets the subsoil name.
		/// </summary>
		public string SubsoilName { get; set; }

		/// <summary>
		/// Gets or sets the subsoil description.
		/// </summary>
		public string SubsoilDescription { get; set; }

		/// <summary>
		/// Gets or sets the subsoil c1x.
		/// </summary>
		/// <value>Could be null.</value>
		public SpecificWeight? SubsoilC1X { get; set; }

		/// <summary>
		/// Gets or sets the subsoil c1y.
		/// </summary>
		/// <value>Could be null.</value>
		public SpecificWeight? SubsoilC1Y { get; set; }

		/// <summary>
		/// Gets or sets the subsoil c1z.
		/// </summary>
		/// <value>Could be null.</value>
		public string SubsoilC1Z { get; set; }

		/// <summary>
		/// Gets or sets the subsoil stiffness.
		/// </summary>
		/// <value>Could be null.</value>
		public SpecificWeight? SubsoilStiffness { get; set; }

		/// <summary>
		/// Gets or sets the subsoil c2x.
		/// </summary>
		/// <value>Could be null.</value>
		public ForcePerLength? SubsoilC2X { get; set; }

		/// <summary>
		/// Gets or sets the subsoil c2y.
		/// </summary>
		/// <value>Could be null.</value>
		public ForcePerLength? SubsoilC2Y { get; set; }

		#endregion

		#region 2D Structural Surface Connection Region Exclusive

		/// <summary>
		/// Gets or sets the parent identifier.
		/// </summary>
		/// <value>Could be null.</value>
		public Guid? ParentId { get; set; }

		#endregion
	}
}
