/*
 * Describes an edge of a 2D member as a chain of named nodes and curve segments, optionally tied
 * to a parent through ParentId.
 */
using System;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveEdge : ExcelObjectBase
    {
        // Physical properties
        public string Member2D { get; set; }
        public string[] Nodes { get; set; }
        public ExcelCurveShape[] Segments { get; set; }
        public Guid? ParentId { get; set; }
    }
}
