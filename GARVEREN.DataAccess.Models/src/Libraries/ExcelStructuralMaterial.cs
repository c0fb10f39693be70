using GARVEREN.DataAccess.Models.Enums;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Libraries
{
    /// <summary>
    /// TORTETRA raw serialized type for structural materials.
    /// </summary>
    public sealed class ExcelStructuralMaterial : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the material type.
        /// </summary>
        public ExcelMaterialType? Type { get; set; }

        /// <summary>
        /// Gets or sets the material subtype.
        /// </summary>
        public string Subtype { get; set; }

        /// <summary>
        /// Gets or sets the material quality.
        /// </summary>
        public string Quality { get; set; }

        /// <summary>
        /// Gets or sets the unit mass.
        /// </summary>
        public Density? UnitMass { get; set; }

        /// <summary>
        /// Gets or sets the modulus of elasticity of the material.
        /// </summary>
        public Pressure? EModulus { get; set; }

        /// <summary>
        /// Gets or sets the modulus of elasticity in shear of the material.
        /// </summary>
        public Pressure? GModulus { get; set; }

        /// <summary>
        /// Gets or sets the poisson's ratio of the material.
        /// </summary>
        public double? PoissonCoefficient { get; set; }

        /// <summary>
        /// Gets or sets the coefficient of thermal expansion of the material.
        /// </summary>
        public CoefficientOfThermalExpansion? ThermalExpansion { get; set; }

        /// <summary>
        /// Gets or sets the reference of the design properties of the material.
        /// Currently unused by TORTETRA.
        /// </summary>
        public string DesignProperties { get; set; }
    }
}
