/*
 * Models a 1D curve member: its cross section, type, node chain and curve segments, plus position
 * data for LCS adjustment, system line and eccentricities. Start and end node names and the
 * overall geometric shape are not stored. They are computed from Nodes and Segments on each read,
 * so they always track the current arrays.
 */
using System;
using System.Linq;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveMember : ExcelObjectBase, IExcelIHasInternalNodes
    {
        // Physical properties
        public string CrossSection { get; set; }
        public ExcelFlexibleEnum<ExcelMember1DType> Type { get; set; }

        public string[] Nodes { get; set; }
        public ExcelCurveShape[] Segments { get; set; }

        /// <summary>
        /// Null when Nodes is null. With a single node, start and end names are the same. An empty
        /// non-null array makes First and Last throw.
        /// </summary>
        public string NodeStartName => Nodes?.First();
        public string NodeEndName => Nodes?.Last();

        public string[] InternalNodes { get; set; }

        #region position
        /// <summary>
        /// Non-nullable, so an unset value is default(Length) rather than null, unlike the rib's
        /// nullable Length.
        /// </summary>
        public Length Length { get; set; }

        /// <summary>
        /// Two or more segments always read as Polyline, and exactly one segment gives that
        /// segment's Shape. Null Segments gives null, because null &gt; 1 is false and the
        /// null-conditional First is skipped. For example, three segments yield Polyline, while one
        /// arc segment yields its own shape. An empty array falls through to First and throws.
        /// </summary>
        public ExcelCurveGeometricalShape? GeometricalShape => Segments?.Length > 1 ? ExcelCurveGeometricalShape.Polyline : Segments?.First().Shape;

        // Position - LCS Adjustment  
        public ExcelCurveLCSType? LCSAdjustmentLCS { get; set; }

        public Angle LCSAdjustmentRotation { get; set; }

        public Length? LCSAdjustmentX { get; set; }

        public Length? LCSAdjustmentY { get; set; }

        public Length? LCSAdjustmentZ { get; set; }

        // Position - SystemLine
        public ExcelCurveAlignment? SystemLine { get; set; }

        /// <summary>
        /// Both single eccentricities are marked Obsolete. The message points to the analysis
        /// eccentricity properties, which hold separate begin and end values.
        /// </summary>
        [Obsolete("Only valid for GARVEREN 1.0.5 or lower. Use AnalysisEccentricityY* properties instead.")]
        public Length EccentricityEy { get; set; }

        [Obsolete("Only valid for GARVEREN 1.0.5 or lower. Use AnalysisEccentricityZ* properties instead.")]
        public Length EccentricityEz { get; set; }

        public Length AnalysisEccentricityYBegin { get; set; }

        public Length AnalysisEccentricityYEnd { get; set; }

        public Length AnalysisEccentricityZBegin { get; set; }

        public Length AnalysisEccentricityZEnd { get; set; }

        public Length StructuralEccentricityYBegin { get; set; }

        public Length StructuralEccentricityYEnd { get; set; }

        public Length StructuralEccentricityZBegin { get; set; }

        public Length StructuralEccentricityZEnd { get; set; }
        #endregion

        public string Layer { get; set; }
        public ExcelCurveBehaviour? Behaviour { get; set; }
        public string Color { get; set; }
        public string ArbitraryDefinition { get; set; }
        public Guid? ParentId { get; set; }
    }
}
