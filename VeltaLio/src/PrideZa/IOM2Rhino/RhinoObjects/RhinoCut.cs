/*
 * Describes one cut between two connection parts as an immutable record. The constructor stores
 * each argument in the get-only property of the same name. The three enums select how the cut is
 * made, its orientation and which side is kept.
 */
using PrideZa.IOM2Rhino.Interfaces;
using PrideZa.IOM2Rhino.RhinoObjects.RhinoWeld;

namespace PrideZa.IOM2Rhino.RhinoObjects
{
    public enum CutMethod
    {
        Contour,
        Bearing,
        Surface
    }

    public enum CutOrientation
    {
        NoDirection,
        Parallel,
        Perpendicular
    }

    public enum CutPart
    {
        KeepPart1,
        KeepPart2
    }

    /// <summary>One part of a connection cut by another, with how and what of it stays, and an optional weld.</summary>
    public sealed class RhinoCut
    {
        /// <summary>
        /// Both parts are typed as ICuttingObject, so any connected part can be either the cutter
        /// or the one cut. EnableWeld and Prop are stored side by side and nothing here checks one
        /// against the other.
        /// </summary>
        public RhinoCut(ICuttingObject CutObject, ICuttingObject ModifiedObject, CutMethod Method, bool ExtendMember, CutOrientation Orientation, CutPart Part, double Offset, bool EnableWeld, RhinoWeldProperty Prop, string Name)
        {
            this.CutObject = CutObject;
            this.ModifiedObject = ModifiedObject;
            this.Method = Method;
            this.ExtendMember = ExtendMember;
            this.Orientation = Orientation;
            this.Part = Part;
            this.Offset = Offset;
            this.EnableWeld = EnableWeld;
            this.Prop = Prop;
            this.Name = Name;
        }

        public ICuttingObject CutObject { get; }
        public ICuttingObject ModifiedObject { get; }
        public CutMethod Method { get; }
        public bool ExtendMember { get; }
        public CutOrientation Orientation { get; }
        public CutPart Part { get; }
        public double Offset { get; }
        public bool EnableWeld { get; }
        public RhinoWeldProperty Prop { get; }
        public string Name { get; }
    }
}
