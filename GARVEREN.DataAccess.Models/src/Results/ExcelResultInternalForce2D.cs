using GARVEREN.DataAccess.Models.Enums;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Results
{
	/// <summary>
	/// Represents result output of Object -> internal force -> internal forces (2D).
	/// </summary>
	public sealed class ExcelResultInternalForce2D : ExcelModuleObject
	{
		/// <summary>
		/// Gets or sets type of the result (node / member).
		/// </summary>
		public ExcelResultOn ResultOn { get; set; }

		/// <summary>
		/// Gets or sets the 2D member.
		/// </summary>
		public string Member2D { get; set; }

		/// <summary>
		/// Gets or sets the edge.
		/// </summary>
		/// <value>Is defined when <see cref="ResultOn"/> is <see cref="ExcelResultOn.Member"/>.</value>
		public int? Edge { get; set; }

		/// <summary>
		/// Gets or sets the type of the result object (load / load combination).
		/// </summary>
		///<value>Is null when <see cref="ResultOn"/> is <see cref="ExcelResultOn.PointSupport"/>.</value>
		public ExcelResultFor ResultFor { get; set; }

		/// <summary>
		/// Gets or sets the load case.
		/// </summary>
		/// <value>Is null when <see cref="ResultOn"/> is <see cref="ExcelResultOn.Member"/>.</value>
		public string LoadCase { get; set; }

		/// <summary>
		/// Gets or sets the load combination.
		/// </summary>
		/// <value>Is null when <see cref="ResultOn"/> is <see cref="ExcelResultOn.Member"/>.</value>
		public string LoadCombination { get; set; }

		/// <summary>
		/// Gets or sets the load combination key.
		/// </summary>
		/// <value>Is null when <see cref="ResultOn"/> is <see cref="ExcelResultOn.Member"/>.</value>
		public string CombinationKey { get; set; }

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		public int? Index { get; set; }

		/// <summary>
		/// Gets or sets the relative x-coordinate on the 2D member.
		/// </summary>
		/// <value>Is defined when <see cref="ResultOn"/> is <see cref="ExcelResultOn.Member"/>.</value>
		public Length? Section { get; set; }

		/// <summary>
		/// Gets or sets the torsion around x-axis.
		/// </summary>
		public TorquePerLength? Mx { get; set; }

		/// <summary>
		/// Gets or sets the torsion around y-axis.
		/// </summary>
		public TorquePerLength? My { get; set; }

		/// <summary>
		/// Gets or sets the torsion around xy-axis.
		/// </summary>
		public TorquePerLength? Mxy { get; set; }

		/// <summary>
		/// Gets or sets the shear force around x-direction.
		/// </summary>
		public ForcePerLength? Vx { get; set; }

		/// <summary>
		/// Gets or sets the shear force around y-direction.
		/// </summary>
		public ForcePerLength? Vy { get; set; }

		/// <summary>
		/// Gets or sets the normal force in x-direction.
		/// </summary>
		public ForcePerLength? Nx { get; set; }

		/// <summary>
		/// Gets or sets the normal force in y-direction.
		/// </summary>
		public ForcePerLength? Ny { get; set; }

		/// <summary>
		///  Gets or sets the shear force in xy-direction.
		/// </summary>
		public ForcePerLength? Nxy { get; set; }
	}
}
