/*
 * Eight local axis arrangements numbered 0 to 7; the default value is ZYX.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLocalCoordinateSystem
    {
        ZYX,
        MinusYZX,
        MinusZMinusYX,
        YMinusZX,
        YZMinusX,
        MinusZYMinusX,
        MinusYMinusZMinusX,
        ZMinusYMinusX
    }
}
