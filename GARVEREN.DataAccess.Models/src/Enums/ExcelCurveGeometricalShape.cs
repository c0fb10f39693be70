/*
 * Eight curve shapes numbered 0 to 7, with Line as the zero and default value.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCurveGeometricalShape
    {
        Line = 0,
        Arc3P = 1,
        CircleCP = 2,
        Circle3P = 3,
        ParaArc = 4,
        Bezier = 5,
        Spline = 6,
        Polyline = 7
    }
}
