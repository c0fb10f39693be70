using GARVEREN.DataAccess.Models.Enums;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Results
{
	/// <summary>
	/// Represents result output of Object -> internal force -> internal forces (1D).
	/// </summary>
	public sealed class ExcelResultInternalForce1D : ExcelModuleObject
	{
		/// <summary>
		/// Gets or sets type of the result (node / member).
		/// </summary>
		public ExcelResultOn ResultOn { get; set; }

		/// <summary>
		/// Gets or sets the member.
		/// </summary>
		public string Member { get; set; }

		/// <summary>
		/// Gets or sets the member rib
		/// </summary>
		/// <value>Is null when <see cref="ResultOn"/> is <see cref="ExcelResultOn.PointSupport"/>.</value>
		public string MemberRib { get; set; }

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
		/// Gets or sets the relative position on the member.
		/// </summary>
		/// <value>Is defined when <see cref="ResultOn"/> is <see cref="ExcelResultOn.Member"/>.</value>
		public Length? Section { get; set; }

		/// <summary>
		/// Gets or sets the normal force.
		/// </summary>
		public Force? N { get; set; }

		/// <summary>
		/// Gets or sets the shear.
		/// </summary>
		public Force? Vy { get; set; }

		/// <summary>
		/// Gets or sets the shear.
		/// </summary>
		public Force? Vz { get; set; }

		/// <summary>
		/// Gets or sets the torsion.
		/// </summary>
		public Torque? Mx { get; set; }

		/// <summary>
		/// Gets or sets the bending moment.
		/// </summary>
		public Torque? My { get; set; }

		/// <summary>
		/// Gets or sets the bending moment.
		/// </summary>
		public Torque? Mz { get; set; }
	}
}
