/*
 * Declares a check that reports whether a polygon's points run clockwise.
 */
namespace GARVEREN.DataAccess.Validation.Interfaces
{
    using System.Collections.Generic;

    internal interface IPolygonClockWiseValidator
    {
        bool IsClockWise(IList<(double X, double Y)> points);
    }
}
