using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using System;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for thermal member loads.
    /// </summary>
    public sealed class ExcelStructuralCurveActionThermal
        : ExcelObjectBase,
            IExcelHasCoordinateDefinition
    {
        /// <summary>
        /// Gets or sets the force action this load describes.
        /// </summary>
        public ExcelCurveForceAction? ForceAction { get; set; }

        /// <summary>
        /// Gets or sets the type of temperature variation.
        /// </summary>
        public ExcelTemperatureVariation? Variation { get; set; }

        /// <summary>
        /// Gets or sets the uniform temperature change param for temperature variation.
        /// </summary>
        public Temperature? DeltaT { get; set; }

        /// <summary>
        /// Gets or sets the temperature param at the left side of the cross section for gradient variation.
        /// </summary>
        public Temperature? TempL { get; set; }

        /// <summary>
        /// Gets or sets the temperature param at the right side of the cross section for gradient variation.
        /// </summary>
        public Temperature? TempR { get; set; }

        /// <summary>
        /// Gets or sets the temperature param at the top side of the cross section for gradient variation.
        /// </summary>
        public Temperature? TempT { get; set; }

        /// <summary>
        /// Gets or sets the temperature param at the bottom side of the cross section for gradient variation.
        /// </summary>
        public Temperature? TempB { get; set; }

        /// <summary>
        /// Gets or sets the member this load relates to.
        /// </summary>
        public string Member { get; set; }

        /// <summary>
        /// Gets or sets the member rib this load relates to.
        /// </summary>
        public string MemberRib { get; set; }

        /// <summary>
        /// Gets or sets the load case this load relates to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <inheritdoc />
        public ExcelCoordinateDefinition? CoordinateDefinition { get; set; }

        /// <summary>
        /// Gets or sets the origin of the force on the beam.
        /// </summary>
        public ExcelOrigin? Origin { get; set; }

        /// <summary>
        /// Gets or sets the start location parameter of the member of the edge of the surface member the load is applied
        /// on.
        /// </summary>
        public object StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the end location parameter of the member of the edge of the surface member the load is applied
        /// on.
        /// </summary>
        public object EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the parent load group.
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}
