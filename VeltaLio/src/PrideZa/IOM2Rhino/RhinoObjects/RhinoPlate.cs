using System.Collections.Generic;
using PrideZa.IOM2Rhino.Interfaces;
using Rhino.Geometry;

namespace PrideZa.IOM2Rhino.RhinoObjects
{
    /// <summary>
    /// A plate of a connection: its outline and openings in its base plane, where the outline lies across its thickness,
    /// its thickness and the name of its material.
    /// </summary>
    public class RhinoPlate : IConnectedPart
    {
        public enum PerimeterInputPosition
        {
            Inside,
            Middle,
            Outside
        }

        public RhinoPlate(PolyCurve outline, List<PolyCurve> openings, Plane basePlane, PerimeterInputPosition position, double thickness, string material, string description, string name)
        {
            Outline = outline;
            Openings = openings;
            BasePlane = basePlane;
            Position = position;
            Thickness = thickness;
            Material = material;
            Description = description;
            Name = name;
        }

        protected RhinoPlate(RhinoPlate plate)
            : this(plate.Outline, plate.Openings, plate.BasePlane, plate.Position, plate.Thickness, plate.Material, plate.Description, plate.Name)
        {
        }

        public PolyCurve Outline { get; }
        public List<PolyCurve> Openings { get; }
        public Plane BasePlane { get; }
        public PerimeterInputPosition Position { get; }
        public double Thickness { get; }
        public string Material { get; }
        public string Description { get; }
        public string Name { get; }
    }

    /// <summary>A plate that takes its volume away from the parts it meets.</summary>
    public sealed class RhinoNegativeVolumePlate : RhinoPlate
    {
        public RhinoNegativeVolumePlate(RhinoPlate plate) : base(plate)
        {
        }
    }
}
