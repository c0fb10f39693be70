using System;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Defines the geometrical shape of a curve as well as the number of <c>nodes</c>, if <c>shape</c> equals <see cref="ExcelCurveGeometricalShape.Spline"/>.
    /// </summary>
    public sealed class ExcelCurveShape
    {
        /// <summary>
        /// -1 marks an unknown node count. The same value is returned for Polyline, where the count
        /// is not fixed.
        /// </summary>
        private static readonly int invalidNumberOfNodes = -1;

        /// <summary>
        /// The field is only meaningful while Shape is Spline; for other shapes NumberOfNodes
        /// ignores it.
        /// </summary>
        private int nodesForSpline = invalidNumberOfNodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCurveShape"/> class.
        /// </summary>
        /// <param name="shape">A <see cref="ExcelCurveGeometricalShape"/>, that determines the shape of the curve.</param>
        public ExcelCurveShape(ExcelCurveGeometricalShape? shape)
        {
            this.Shape = shape;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCurveShape"/> class,
        /// with the <see cref="ExcelCurveGeometricalShape"/> as <see cref="ExcelCurveGeometricalShape.Spline"/>.
        /// </summary>
        /// <param name="numberOfNodesForSpline">Specifies the number of <c>nodes</c> that the <c>spline</c> has.</param>
        public ExcelCurveShape(int? numberOfNodesForSpline)
        {
            this.Shape = ExcelCurveGeometricalShape.Spline;
            // A null count stores -1, so a spline built without a count reports -1 nodes.
            this.nodesForSpline = numberOfNodesForSpline ?? invalidNumberOfNodes;
        }

        /// <summary>
        /// Gets or sets the geometrical shape of the curve.
        /// </summary>
        public ExcelCurveGeometricalShape? Shape { get; set; }

        /// <summary>
        /// Gets or sets the number of nodes used in the curve.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">If the <see cref="Shape"/> is not set or not supported.</exception>
        public int NumberOfNodes
        {
            get
            {
                switch (this.Shape)
                {
                    case ExcelCurveGeometricalShape.Line:
                    case ExcelCurveGeometricalShape.CircleCP:
                        return 2;
                    case ExcelCurveGeometricalShape.Arc3P:
                    case ExcelCurveGeometricalShape.Circle3P:
                    case ExcelCurveGeometricalShape.ParaArc:
                        return 3;
                    case ExcelCurveGeometricalShape.Bezier:
                        return 4;
                    case ExcelCurveGeometricalShape.Polyline:
                        return -1;
                    case ExcelCurveGeometricalShape.Spline:
                        return this.nodesForSpline;
                    default:
                        // A null Shape or an unlisted shape throws, so the getter is only usable
                        // once Shape is set.
                        throw new ArgumentOutOfRangeException(nameof(this.Shape), this.Shape, null);
                }
            }
            // Setting the count keeps it only when Shape is already Spline, so Shape must be set
            // first; for other shapes the value is discarded and the fixed count still applies.
            set => this.nodesForSpline = this.Shape == ExcelCurveGeometricalShape.Spline ? value : invalidNumberOfNodes;
        }
    }
}
