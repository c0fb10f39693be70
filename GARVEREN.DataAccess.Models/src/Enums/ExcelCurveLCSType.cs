/*
 * Local coordinate system kinds for curves; Standard and FromUCS are marked Obsolete, so any code
 * that references them gets an obsolete warning.
 */
using System;

namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCurveLCSType
    {
        [Obsolete("No longer in use. May be removed in the near future. Is the same as VectorY")]
        Standard = 0,
        VectorY = 1,
        VectorZ = 2,
        PointY = 3,
        PointZ = 4,
        [Obsolete("No longer in use. May be removed in the near future")]
        FromUCS = 5,
    }
}
