/*
 * One-dimensional member roles are numbered 0 to 16 in order. Other is pinned at Int32.MaxValue,
 * well apart from them.
 */
using System;

namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMember1DType
    {
        General,
        Beam,
        Column,
        GableColumn,
        SecondaryColumn,
        Rafter,
        Purlin,
        RoofBracing,
        WallBracing,
        Girt,
        TrussChord,
        TrussDiagonal,
        PlateRib,
        BeamSlab,
        HollowCoreSlab,
        CompositePlateRib,
        CompositeBeamRib,
        Other = Int32.MaxValue
    }
}
