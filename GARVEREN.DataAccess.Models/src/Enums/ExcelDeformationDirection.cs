/*
 * Six deformation directions, X, Y, Z followed by Rx, Ry, Rz, numbered 0 to 5.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelDeformationDirection
    {
        X = 0,
        Y = 1,
        Z = 2,
        Rx = 3,
        Ry = 4,
        Rz = 5
    }
}
