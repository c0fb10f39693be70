// Stand-in for RhinoCommon's Curve.ToArcsAndLines, which Rhino3dm lacks: a real approximation of a curve by arcs and lines.
using System;

namespace Rhino.Geometry
{
    public static class CurveExtensions
    {
        /// <summary>
        /// An arc (or circle) within tolerance stays one arc. Any other curve is cut at its kinks, so every corner ends a
        /// segment, and each piece is split until a span is a line (its middle within tolerance of the chord, the curve
        /// turning by no more than angleTolerance, in radians, along it) or the arc through its ends and middle (within
        /// tolerance of the curve at its quarter points and within angleTolerance of its tangents at the ends), no longer
        /// than maximumLength. A span whose ends meet is always split; no other span is split below minimumLength: it
        /// becomes the arc through its three points, or a line where they are in line.
        /// </summary>
        public static PolyCurve ToArcsAndLines(this Curve curve, double tolerance, double angleTolerance, double minimumLength, double maximumLength)
        {
            var result = new PolyCurve();
            if (curve.TryGetArc(out Arc arc, tolerance))
            {
                result.Append(new ArcCurve(arc));
                return result;
            }

            var start = curve.Domain.Min;
            while (curve.GetNextDiscontinuity(Continuity.G1_continuous, start, curve.Domain.Max, out double kink))
            {
                Split(curve, start, kink, tolerance, angleTolerance, minimumLength, maximumLength, result, 0);
                start = kink;
            }

            Split(curve, start, curve.Domain.Max, tolerance, angleTolerance, minimumLength, maximumLength, result, 0);
            return result;
        }

        private static void Split(Curve curve, double start, double end, double tolerance, double angleTolerance, double minimumLength, double maximumLength, PolyCurve result, int depth)
        {
            var middle = (start + end) / 2;
            var from = curve.PointAt(start);
            var to = curve.PointAt(end);
            var halfway = curve.PointAt(middle);
            // The length through the halfway point, which a closed span does not reduce to nothing.
            var length = from.DistanceTo(halfway) + halfway.DistanceTo(to);
            var closed = from.DistanceTo(to) <= RhinoMath.SqrtEpsilon;
            // The tangents from inside the span, so a kink at either end does not count.
            var startTangent = curve.DerivativeAt(start, 1, CurveEvaluationSide.Above)[1];
            var endTangent = curve.DerivativeAt(end, 1, CurveEvaluationSide.Below)[1];
            var arc = new Arc(from, halfway, to);
            var arcCurve = arc.IsValid ? new ArcCurve(arc) : null;
            var isLine = halfway.DistanceTo((from + to) / 2) <= tolerance && Vector3d.VectorAngle(startTangent, endTangent) <= angleTolerance;
            var isArc = arcCurve != null
                && Vector3d.VectorAngle(startTangent, arcCurve.TangentAtStart) <= angleTolerance
                && Vector3d.VectorAngle(endTangent, arcCurve.TangentAtEnd) <= angleTolerance
                && Math.Max(Deviation(curve, arc, (start + middle) / 2), Deviation(curve, arc, (middle + end) / 2)) <= tolerance;
            var fits = !closed && length <= maximumLength && (isLine || isArc);
            if (!fits && (closed || length / 2 >= minimumLength) && depth < 24)
            {
                Split(curve, start, middle, tolerance, angleTolerance, minimumLength, maximumLength, result, depth + 1);
                Split(curve, middle, end, tolerance, angleTolerance, minimumLength, maximumLength, result, depth + 1);
                return;
            }

            result.Append(isLine || arcCurve == null ? new LineCurve(from, to) : (Curve)arcCurve);
        }

        private static double Deviation(Curve curve, Arc arc, double t) => arc.ClosestPoint(curve.PointAt(t)).DistanceTo(curve.PointAt(t));
    }
}
