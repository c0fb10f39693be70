// Grasshopper's part for the plug-in's components, done on the Grasshopper stand-in: each component runs once on inputs
// built here, and its outputs and messages are printed.
using System;
using System.Linq;
using Grasshopper.Kernel;
using PrideZa.IOM2Rhino.Interfaces;
using PrideZa.IOM2Rhino.RhinoObjects;
using Rhino.Geometry;
using VeltaLio.Components.OpenModelCreate;
using VeltaLio.GHGoo;

internal static class Program
{
    /// <summary>A member of the connection, as another component would make it.</summary>
    private sealed class ConnectedMember : IConnectedPart
    {
        public override string ToString() => "member B1";
    }

    /// <summary>
    /// Each array in inputs goes to the input with the same index, in registration order. A null
    /// array leaves that input empty, so its default applies, or, if the input is required, a
    /// missing-data warning. After the run, messages are printed and the first item of type T on
    /// output 0 is returned, or null when there is none.
    /// </summary>
    private static T Run<T>(GH_Component component, params object[][] inputs)
    {
        for (var i = 0; i < inputs.Length; i++)
            foreach (var value in inputs[i] ?? new object[0]) component.Params.Input[i].AddVolatileData(value);
        component.ComputeData();
        // Errors print before warnings; remarks are not printed.
        foreach (var level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning })
            foreach (var message in component.RuntimeMessages(level)) Console.WriteLine($"  {level}: {message}");
        return component.Params.Output[0].VolatileData.OfType<T>().FirstOrDefault();
    }

    private static void Main()
    {
        // This is a closed 0.4 by 0.3 rectangle: the fifth point repeats the first, which gives
        // four edge segments.
        var perimeter = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(0.4, 0, 0), new Point3d(0.4, 0.3, 0), new Point3d(0, 0.3, 0), new Point3d(0, 0, 0) });
        // A circle of radius 0.05 centred in the rectangle, which becomes the plate's one opening.
        var opening = new ArcCurve(new Circle(new Point3d(0.2, 0.15, 0), 0.05));
        Console.WriteLine("Create Plate:");
        // The nulls fall on inputs 3 and 5, so those two inputs are left to their defaults. The
        // trailing .Value throws when Run returns no plate.
        var plate = Run<GH_IdeaPlate>(new IomCreatePlate(), new object[] { perimeter }, new object[] { opening }, new object[] { 0.02 }, null,
            new object[] { new GH_IdeaMaterial("S355") }, null, new object[] { "P1" }).Value;
        Console.WriteLine($"  plate {plate.Name}: {plate.Outline.SegmentCount} edge segments, {plate.Openings.Count} opening, {plate.Thickness} thick, {plate.Material}, normal {plate.BasePlane.Normal}");

        Console.WriteLine("Create Pin Grid:");
        // Two of the four points lie 0.01 above and below the plate's plane; the other two lie on
        // it.
        var positions = new object[] { new Point3d(0.1, 0.1, 0.01), new Point3d(0.3, 0.1, -0.01), new Point3d(0.3, 0.2, 0), new Point3d(0.1, 0.2, 0) };
        // The plate from the first run is wrapped in a new GH_IdeaPlate so it can go on this
        // input.
        var grid = Run<GH_IdeaPinGrid>(new IomCreatePinGrid(), positions, new object[] { new GH_IdeaPlate(plate) }, new object[] { new GH_IdeaPin("M16 8.8") },
            new object[] { new GH_IdeaConnectedMember(new ConnectedMember()) }, null, new object[] { 0.06 }, new object[] { "G1" }).Value;
        Console.WriteLine($"  pin grid {grid.Name}: {grid.Pin} pins {grid.PinLength} long through {grid.ConnectedParts.Count} parts at {string.Join(" ", grid.Positions)}");

        Console.WriteLine("Create Cut:");
        // The enum values go in as plain integers. Inputs 3, 4 and 7 get no data, so they fall
        // back to their defaults.
        var cut = Run<GH_IdeaCut>(new IomCreateCut(), new object[] { new GH_IdeaConnectedMember(new ConnectedMember()) }, new object[] { new GH_IdeaPlate(plate) },
            new object[] { (int)CutMethod.Bearing }, null, null, new object[] { (int)CutPart.KeepPart2 }, new object[] { 0.005 }, null, new object[] { "C1" }).Value;
        Console.WriteLine($"  cut {cut.Name}: {cut.ModifiedObject} cut by plate {((RhinoPlate)cut.CutObject).Name}, {cut.Method}, {cut.Orientation}, {cut.Part}, offset {cut.Offset}, weld {cut.EnableWeld}");
    }
}
