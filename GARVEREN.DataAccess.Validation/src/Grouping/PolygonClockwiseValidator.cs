namespace GARVEREN.DataAccess.Validation.Grouping
{
    using GARVEREN.DataAccess.Validation.Interfaces;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Tells the winding of a polygon from the sign of its signed area, so reflex corners do not
    /// change the result.
    /// </summary>
    internal class PolygonClockwiseValidator : IPolygonClockWiseValidator
    {
        public bool IsClockWise(IList<(double, double)> points)
        {
            var firstpoint = points.First();
            var lastPoint = points.Last();

            // A closing point that repeats the first one is removed from the caller's list, which
            // changes that list. Without this, one corner would be counted with zero length.
            if (firstpoint.Equals(lastPoint))
            {
                points.Remove(lastPoint);
            }

            // first determine if polygon points are Clockwise
            double signedArea = 0;

            int count = points.Count;

            for (var i = 0; i < count; i++)
            {
                int a = i;
                int b = (i + 1) % count;

                (double aX, double aY) = points[a];
                (double bX, double bY) = points[b];

                // Twice the signed area, summed over the edges; positive is counter clockwise.
                signedArea += (aX * bY) - (bX * aY);
            }

            // A zero signed area, such as from only collinear points, is treated as not clockwise.
            return signedArea < 0;
        }
    }
}
