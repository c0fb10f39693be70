using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for surface actions.
    /// </summary>
    public sealed class ExcelStructuralSurfaceAction : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the direction of the load.
        /// </summary>
        public ExcelActionDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelActionLoadType> Type { get; set; }

        /// <summary>
        /// Gets or sets the load value.
        /// </summary>
        public Pressure? Value { get; set; }

        /// <summary>
        /// Gets or sets the surface on which this load is applied.
        /// </summary>
        public string Member2DReference { get; set; }

        /// <summary>
        /// Gets or sets the surface region on which this load is applied.
        /// </summary>
        public string Member2DRegionReference { get; set; }

        /// <summary>
        /// Gets or sets the surface distribution on which this load is applied.
        /// </summary>
        public string Member2DDistributionReference { get; set; }

        /// <summary>
        /// Gets or sets the load case this load applies to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system the forces are defined in.
        /// </summary>
        public ExcelCoordinateSystem? CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the orientation the forces are defined in.
        /// </summary>
        public ExcelLocation? Location { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the parent load group.
        /// </summary>
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the force action this load describes.
        /// Currently not documented in the TORTETRA Open BIM specification, but it appears to work in the client.
        /// </summary>
        public ExcelSurfaceForceAction? ForceAction { get; set; }
    }
}
