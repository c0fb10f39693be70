/*
 * Finds the winding direction of a polygon by summing (x2 − x1)·(y2 + y1) over its edges. A
 * positive sum counts as clockwise when Y points up. An open outline also gets its closing edge
 * from the last point back to the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using GARVEREN.DataAccess.Validation.Interfaces;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.Custom
{
    [UsedImplicitly]
    internal sealed class PolygonClockWiseValidator : IPolygonClockWiseValidator
    {
        private readonly double precision = 0.000001;

        public bool IsClockWise(IList<(double X, double Y)> points)
        {
            Guard.IsNotNull(points, nameof(points));
            // The closing edge means three points are enough. For (0,0),(0,1),(1,1),(1,0) the edge
            // terms are 0, 2, 0 and the closing term is 0, giving 2, so the result is clockwise.
            Guard.HasAtLeastNElements(points, 3, nameof(points), "Minimal valid input are 3 points");

            double sum = CalculateContour(points);

            sum = FixedNonClosedPolygons(points, sum);

            return sum > 0;
        }

        private double CalculateContour(IList<(double X, double Y)> points)
        {
            double sum = 0;

            for (int i = 1; i < points.Count; i++)
            {
                var previous = i - 1;

                sum += (points[i].X - points[previous].X) * (points[i].Y + points[previous].Y);
            }

            return sum;
        }


        private double FixedNonClosedPolygons(IList<(double X, double Y)> points, double sum)
        {
            var firstPoint = points.First();
            var lastPoint = points.Last();

            // The first and last points count as the same when both coordinates differ by at most
            // 1e-6. This avoids adding a zero-length closing edge twice for a closed ring.
            if (Math.Abs(firstPoint.X - lastPoint.X) > precision || Math.Abs(firstPoint.Y - lastPoint.Y) > precision)
            {
                //now calculate the last point to the first point
                sum += (firstPoint.X - lastPoint.X) * (firstPoint.Y + lastPoint.Y);
            }

            return sum;
        }
    }
}
