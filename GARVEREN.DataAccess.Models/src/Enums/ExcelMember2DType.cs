/*
 * Plate, Wall and Shell are 0 to 2, and Other is pinned at Int32.MaxValue.
 */
using System;

namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMember2DType
    {
        Plate,
        Wall,
        Shell,
        Other = Int32.MaxValue
    }
}
