/*
 * Models a rib attached to a 2D member, using the same node-and-segment layout as a curve member.
 * It adds rib-specific alignment, eccentricity, connection type, shape position and effective
 * width settings.
 */
using System;
using System.Linq;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberRib : ExcelObjectBase, IExcelIHasInternalNodes
    {
        // Physical properties
        public string CrossSection { get; set; }
        public string Member2D { get; set; }

        public string[] Nodes { get; set; }
        public ExcelCurveShape[] Segments { get; set; }

        /// <summary>
        /// Computed like the curve member's names: null for null Nodes, the same name twice for a
        /// single node, and an exception for an empty array.
        /// </summary>
        public string NodeStartName => Nodes?.First();
        public string NodeEndName => Nodes?.Last();

        public string[] InternalNodes { get; set; }

        #region position
        public Length? Length { get; set; }

        /// <summary>
        /// Polyline for more than one segment, otherwise the first segment's shape. Null Segments
        /// yields null, and an empty array throws in First.
        /// </summary>
        public ExcelCurveGeometricalShape? GeometricalShape => Segments?.Length > 1 ? ExcelCurveGeometricalShape.Polyline : Segments?.First().Shape;

        // Position - SystemLine
        public ExcelRibAlignment? Alignment { get; set; }

        public Length EccentricityEz { get; set; }
        #endregion

        public ExcelTypeOfConnection? TypeOfConnection { get; set; }
        public ExcelRibShape? Position { get; set; }
        public string Layer { get; set; }
        public ExcelCurveBehaviour? Behaviour { get; set; }
        public ExcelRibWidth? EffectiveWidth { get; set; }

        /// <summary>
        /// The four widths are typed object, so each can hold any value and conversion is left to
        /// the reader.
        /// </summary>
        public object WidthLeftForCheck { get; set; }
        public object WidthRightForCheck { get; set; }
        public object WidthLeftForForces { get; set; }
        public object WidthRightForForces { get; set; }

        public string Color { get; set; }

        public Guid? ParentId { get; set; }
    }
}
