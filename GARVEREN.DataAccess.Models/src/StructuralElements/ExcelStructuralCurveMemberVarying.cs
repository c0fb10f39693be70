/*
 * Holds arrays of cross-section names, spans and alignments; each span and alignment entry may be
 * null.
 */
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberVarying : ExcelObjectBase
    {
        public string[] CrossSections { get; set; }
        public double?[] Spans { get; set; }
        public ExcelCurveAlignment?[] Alignments { get; set; }
    }
}
