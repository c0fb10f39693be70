// Stand-in for RhinoCommon's Curve.ToArcsAndLines, which Rhino3dm lacks: a real approximation of a curve by arcs and lines.
using System;
using System.Collections.Generic;

namespace Rhino.Geometry
{
    public static class CurveExtensions
    {
        /// <summary>
        /// An arc (or circle) within tolerance stays one arc; any other curve becomes lines, split until each line's middle
        /// lies within tolerance of the curve, the curve turns by no more than angleTolerance (radians) along it and it is no
        /// longer than maximumLength, but never shorter than minimumLength.
        /// </summary>
        public static PolyCurve ToArcsAndLines(this Curve curve, double tolerance, double angleTolerance, double minimumLength, double maximumLength)
        {
            var result = new PolyCurve();
            if (curve.TryGetArc(out Arc arc, tolerance))
            {
                result.Append(new ArcCurve(arc));
                return result;
            }

            var parameters = new List<double> { curve.Domain.Min };
            Split(curve, curve.Domain.Min, curve.Domain.Max, tolerance, angleTolerance, minimumLength, maximumLength, parameters, 0);
            for (var i = 1; i < parameters.Count; i++)
            {
                result.Append(new LineCurve(curve.PointAt(parameters[i - 1]), curve.PointAt(parameters[i])));
            }

            return result;
        }

        private static void Split(Curve curve, double start, double end, double tolerance, double angleTolerance, double minimumLength, double maximumLength, List<double> parameters, int depth)
        {
            var middle = (start + end) / 2;
            var from = curve.PointAt(start);
            var to = curve.PointAt(end);
            var halfway = curve.PointAt(middle);
            // The length through the halfway point, which a closed span does not reduce to nothing.
            var length = from.DistanceTo(halfway) + halfway.DistanceTo(to);
            var deviation = halfway.DistanceTo((from + to) / 2);
            var turn = Vector3d.VectorAngle(curve.TangentAt(start), curve.TangentAt(end));
            var tooCoarse = length > maximumLength || deviation > tolerance || turn > angleTolerance;
            if (tooCoarse && length / 2 >= minimumLength && depth < 24)
            {
                Split(curve, start, middle, tolerance, angleTolerance, minimumLength, maximumLength, parameters, depth + 1);
                Split(curve, middle, end, tolerance, angleTolerance, minimumLength, maximumLength, parameters, depth + 1);
                return;
            }

            parameters.Add(end);
        }
    }
}
