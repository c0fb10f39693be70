using GARVEREN.DataAccess.Models.Enums;
using System;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for thermal member loads.
    /// </summary>
    public sealed class ExcelStructuralSurfaceActionThermal : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the member 2D this load relates to.
        /// </summary>
        public string Member2D { get; set; }

        /// <summary>
        /// Gets or sets the member 2D region this load relates to.
        /// </summary>
        public string Member2DRegion { get; set; }

        /// <summary>
        /// Gets or sets the load case this load relates to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the temperature value when <see cref="Variation"/> is set to <see cref="ExcelTemperatureVariation.Gradient"/>.
        /// </summary>
        public Temperature? Value1 { get; set; }

        /// <summary>
        /// Gets or sets the temperature value when <see cref="Variation"/> is set to <see cref="ExcelTemperatureVariation.Gradient"/>.
        /// </summary>
        public Temperature? Value2 { get; set; }

        /// <summary>
        /// Gets or sets the temperature variation type.
        /// </summary>
        public ExcelTemperatureVariation? Variation { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the parent load group.
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}
