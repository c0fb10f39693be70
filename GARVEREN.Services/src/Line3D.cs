using DesignData.SDS2.Primitives;

namespace GARVEREN.Services
{
    /// <summary>
    /// The infinite line through two points.
    /// </summary>
    public sealed class Line3D
    {
        private readonly Point3D start;
        private readonly Vector3D direction;

        public Line3D(Point3D start, Point3D end)
        {
            this.start = start;
            direction = end - start;
        }

        /// <summary>
        /// The point of the line nearest to the given point.
        /// </summary>
        public Point3D ProjectPointOntoLine(Point3D point)
            => start + direction * ((point - start).Dot(direction) / direction.Dot(direction));
    }
}
