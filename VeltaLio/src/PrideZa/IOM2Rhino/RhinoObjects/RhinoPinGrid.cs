/*
 * Builds a pin grid whose positions lie in one plane. The constructor uses the primary plate's
 * plane when it is valid, and otherwise asks PlaneThrough to fit one through the positions. When a
 * valid plane results, each position is replaced by its closest point on it.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.IOM2Rhino.Interfaces;
using Rhino.Geometry;

namespace PrideZa.IOM2Rhino.RhinoObjects
{
    /// <summary>
    /// Pins through connected parts: the positions projected onto the grid's plane, which is the primary plate's plane
    /// when given, else the plane through the positions (unset when they do not span one).
    /// </summary>
    public sealed class RhinoPinGrid
    {
        public RhinoPinGrid(Point3d? ConnectionPoint, Plane PrimaryConnectedPlatePlane, bool IsReplaceable, string Pin, List<Point3d> Positions, List<IConnectedPart> ConnectedParts, double PinLength, string name)
        {
            this.ConnectionPoint = ConnectionPoint;
            this.IsReplaceable = IsReplaceable;
            this.Pin = Pin;
            this.ConnectedParts = ConnectedParts;
            this.PinLength = PinLength;
            Name = name;
            Plane = PrimaryConnectedPlatePlane.IsValid ? PrimaryConnectedPlatePlane : PlaneThrough(Positions);
            // With an unset plane the given list itself is kept unprojected; otherwise a new
            // projected list replaces it.
            this.Positions = Plane.IsValid ? Positions.Select(position => Plane.ClosestPoint(position)).ToList() : Positions;
        }

        public Point3d? ConnectionPoint { get; }
        public Plane Plane { get; }
        public bool IsReplaceable { get; }
        public string Pin { get; }
        public List<Point3d> Positions { get; }
        public List<IConnectedPart> ConnectedParts { get; }
        public double PinLength { get; }
        public string Name { get; }

        private static Plane PlaneThrough(List<Point3d> positions)
        {
            // Fewer than three positions cannot fix a plane.
            if (positions.Count < 3) return Plane.Unset;
            // The plane is anchored at the average of all positions rather than at any one of
            // them.
            var centre = new Point3d(positions.Average(p => p.X), positions.Average(p => p.Y), positions.Average(p => p.Z));
            // The first two positions give one direction, and each later position is tried until
            // its cross product with that direction is longer than 1e-9. For example, with
            // (0,0,0), (1,0,0), (2,0,0), (0,1,0), the third gives a zero normal and the fourth
            // gives (0,0,1). Only the first non-collinear point sets the normal.
            var first = positions[1] - positions[0];
            foreach (var position in positions.Skip(2))
            {
                var normal = Vector3d.CrossProduct(first, position - positions[0]);
                if (normal.Length > 1e-9) return new Plane(centre, normal);
            }

            // Reached when every later point lies in line with the first two, or the first two
            // coincide and make every cross product zero.
            return Plane.Unset;
        }
    }
}
