namespace PrideZa.IOM2Rhino.RhinoObjects.RhinoWeld
{
    /// <summary>The weld a cut lays along its joint.</summary>
    public sealed class RhinoWeldProperty
    {
        public double Thickness { get; set; }
    }
}
