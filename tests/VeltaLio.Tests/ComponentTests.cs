/*
 * Drives the plate, pin-grid and cut creation components the way Grasshopper would. Run feeds
 * values onto a component's inputs by index, computes the component once and reads the first
 * output goo. Each test then checks the built object or the component's runtime messages.
 * Rectangle and Plate build shared fixtures, a 0.4 by 0.3 outline and a 0.02-thick S355 plate
 * named P1, which the pin-grid and cut tests reuse. Area samples an outline to compare enclosed
 * areas. Messages belong to one component, so every failure case uses a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using PrideZa.IOM2Rhino.Interfaces;
using PrideZa.IOM2Rhino.RhinoObjects;
using PrideZa.IOM2Rhino.RhinoObjects.RhinoWeld;
using Rhino.Geometry;
using VeltaLio.Components.OpenModelCreate;
using VeltaLio.GHGoo;
using Xunit;

namespace VeltaLio.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// Implements IConnectedPart with no members, so it can be wrapped in connected-member,
        /// stiffening-member or negative-volume goo and checked for identity with Assert.Same.
        /// </summary>
        private sealed class Member : IConnectedPart
        {
        }

        /// <summary>Grasshopper's part: values on the inputs (null leaves one empty), one run, the first output.</summary>
        internal static T Run<T>(GH_Component component, params object[] inputs) where T : class
        {
            // Argument i fills input i. An object[] spreads into several items on that same input,
            // which is how multi-curve or multi-point inputs such as openings and positions are
            // filled.
            for (var i = 0; i < inputs.Length; i++)
            {
                if (inputs[i] is object[] list) foreach (var item in list) component.Params.Input[i].AddVolatileData(item);
                else if (inputs[i] != null) component.Params.Input[i].AddVolatileData(inputs[i]);
            }

            component.ComputeData();
            // OfType skips output items of other goo types, and FirstOrDefault gives null when the
            // component produced nothing; the failure tests assert that null.
            return component.Params.Output[0].VolatileData.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A closed five-point polyline spanning 0.4 by 0.3 in XY. raise lifts only the third
        /// corner, so any nonzero value makes the perimeter non-planar.
        /// </summary>
        private static PolylineCurve Rectangle(double raise = 0)
            => new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(0.4, 0, 0), new Point3d(0.4, 0.3, raise), new Point3d(0, 0.3, 0), new Point3d(0, 0, 0) });

        /// <summary>
        /// Inputs by position: perimeter, no openings, thickness 0.02, an empty fourth input,
        /// material S355, an empty sixth input, and the name P1.
        /// </summary>
        private static RhinoPlate Plate() => Run<GH_IdeaPlate>(new IomCreatePlate(), Rectangle(), null, 0.02, null, new GH_IdeaMaterial("S355"), null, "P1").Value;

        [Fact]
        public void A_plate_is_made_from_a_planar_perimeter_with_its_openings()
        {
            var component = new IomCreatePlate();
            var opening = new ArcCurve(new Circle(new Point3d(0.2, 0.15, 0), 0.05));

            var plate = Run<GH_IdeaPlate>(component, Rectangle(), new object[] { opening }, 0.02, true, new GH_IdeaMaterial("S355"), 1, "P1").Value;

            Assert.Empty(component.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            // The object built here is exactly the RhinoNegativeVolumePlate type, not just some
            // RhinoPlate.
            Assert.IsType<RhinoNegativeVolumePlate>(plate);
            // The polyline is rebuilt from its four sides; the circle becomes one arc.
            Assert.Equal(4, plate.Outline.SegmentCount);
            Assert.All(Enumerable.Range(0, 4), i => Assert.True(plate.Outline.SegmentCurve(i).IsLinear()));
            Assert.Equal(1, plate.Openings.Single().SegmentCount);
            // The base plane's normal lies along Z to nine decimals, matching the rectangle's XY
            // plane. Abs accepts either orientation.
            Assert.Equal(1, Math.Abs(plate.BasePlane.Normal.Z), 9);
            // Thickness, material and name come through unchanged, and the position reads back as
            // Middle.
            Assert.Equal((0.02, "S355", RhinoPlate.PerimeterInputPosition.Middle, "P1"), (plate.Thickness, plate.Material, plate.Position, plate.Name));
        }

        /// <summary>The area a closed planar outline in the XY plane encloses, from points along each of its segments.</summary>
        private static double Area(PolyCurve outline)
        {
            // Takes 64 evenly spaced parameters per segment, with the start included and the end
            // excluded, so shared endpoints are not repeated. A four-segment outline gives 256
            // points.
            var points = Enumerable.Range(0, outline.SegmentCount).SelectMany(i => Enumerable.Range(0, 64).Select(k => outline.SegmentCurve(i).PointAt(outline.SegmentCurve(i).Domain.ParameterAt(k / 64.0)))).ToList();
            // Shoelace formula over the sampled polygon. The modulo wraps the last point back to
            // the first, and Abs makes the result independent of winding. Curved segments are
            // replaced by chords, so their areas come out slightly low.
            return Math.Abs(points.Select((p, i) => p.X * points[(i + 1) % points.Count].Y - points[(i + 1) % points.Count].X * p.Y).Sum()) / 2;
        }

        [Fact]
        public void Openings_keep_their_corners_and_a_small_closed_one_stays_closed()
        {
            // A right triangle with legs of 0.1, so its area is 0.5 × 0.1 × 0.1 = 0.005. The
            // opening must keep that area to 12 decimals.
            var triangle = new PolylineCurve(new[] { new Point3d(0.1, 0.1, 0), new Point3d(0.2, 0.1, 0), new Point3d(0.1, 0.2, 0), new Point3d(0.1, 0.1, 0) });
            // An ellipse centred at (0.3, 0.2) with semi-axes 0.04 and 0.02, giving an area of π ×
            // 0.04 × 0.02 ≈ 0.00251.
            var ellipse = new Ellipse(new Plane(new Point3d(0.3, 0.2, 0), Vector3d.ZAxis), 0.04, 0.02).ToNurbsCurve();

            var openings = Run<GH_IdeaPlate>(new IomCreatePlate(), Rectangle(), new object[] { triangle, ellipse }, null, null, new GH_IdeaMaterial("S355")).Value.Openings;

            // The triangle stays three straight segments, so none of its corners is rounded off.
            Assert.Equal(3, openings[0].SegmentCount);
            Assert.All(Enumerable.Range(0, 3), i => Assert.True(openings[0].SegmentCurve(i).IsLinear()));
            Assert.Equal(0.005, Area(openings[0]), 12);
            Assert.True(openings[1].IsClosed);
            // Both values are rounded to one decimal, so the sampled-to-exact area ratio must
            // round to 1.0.
            Assert.Equal(1, Area(openings[1]) / (Math.PI * 0.04 * 0.02), 1);
        }

        [Fact]
        public void Perimeters_that_are_not_planar_or_not_polylines_and_a_missing_material()
        {
            var bent = new IomCreatePlate();
            // A non-planar perimeter still yields output goo rather than null, while the component
            // records exactly one error.
            Assert.NotNull(Run<GH_IdeaPlate>(bent, Rectangle(raise: 0.05), null, null, null, new GH_IdeaMaterial("S355")));
            Assert.Equal(new[] { "Perimeter Curve is Not Planar. Ensure Curves are Planar" }, bent.RuntimeMessages(GH_RuntimeMessageLevel.Error));

            // A curve of another kind goes through arcs and lines.
            var ellipse = new Ellipse(Plane.WorldXY, 3, 1).ToNurbsCurve();
            var smooth = Run<GH_IdeaPlate>(new IomCreatePlate(), ellipse, null, null, null, new GH_IdeaMaterial("S355")).Value;
            // More than eight segments shows the smooth curve was split up rather than kept as a
            // single segment.
            Assert.True(smooth.Outline.SegmentCount > 8);
            Assert.True(smooth.Outline.IsClosed);

            var noMaterial = new IomCreatePlate();
            // With no material the output is null. The empty M input is reported as a warning, not
            // an error.
            Assert.Null(Run<GH_IdeaPlate>(noMaterial, Rectangle()));
            Assert.Equal(new[] { "Input parameter M failed to collect data" }, noMaterial.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
        }

        [Fact]
        public void A_pin_grid_puts_its_positions_on_the_plate_or_on_their_own_plane()
        {
            var plate = Plate();
            // Two positions sit 0.01 above and 0.01 below the plate's plane, and one lies on it.
            var positions = new object[] { new Point3d(0.1, 0.1, 0.01), new Point3d(0.3, 0.1, -0.01), new Point3d(0.3, 0.2, 0) };

            // Inputs: positions, plate, pin M16, one connected member, replaceable true, pin
            // length 0.06 and name G1.
            var onPlate = Run<GH_IdeaPinGrid>(new IomCreatePinGrid(), positions, new GH_IdeaPlate(plate), new GH_IdeaPin("M16"), new object[] { new GH_IdeaConnectedMember(new Member()) }, true, 0.06, "G1").Value;
            // Every position is projected onto the plate's plane, so each Z becomes 0.
            Assert.All(onPlate.Positions, p => Assert.Equal(0, p.Z, 9));
            // Only one member is passed, yet the grid reports two connected parts.
            Assert.Equal((2, true, "M16", 0.06, "G1"), (onPlate.ConnectedParts.Count, onPlate.IsReplaceable, onPlate.Pin, onPlate.PinLength, onPlate.Name));

            var parts = new object[] { new GH_IdeaConnectedMember(new Member()) };
            // WorldYZ is given in place of a plate, so the positions are projected onto the plane
            // X = 0.
            var onPlane = Run<GH_IdeaPinGrid>(new IomCreatePinGrid(), positions, new GH_Plane(Plane.WorldYZ), new GH_IdeaPin("M16"), parts).Value;
            Assert.All(onPlane.Positions, p => Assert.Equal(0, p.X, 9));

            // Neither plate nor plane: the plane through three or more positions.
            var own = Run<GH_IdeaPinGrid>(new IomCreatePinGrid(), new object[] { new Point3d(0, 0, 1), new Point3d(1, 0, 1), new Point3d(0, 1, 1) }, new GH_IdeaMaterial("S355"), new GH_IdeaPin("M16"), parts).Value;
            // The second input here is a material, neither plate nor plane, so the plane comes
            // from the three positions at Z = 1.
            Assert.Equal(1, own.Plane.OriginZ, 9);
            // Four coplanar positions with a null second input take the same fallback, giving a
            // horizontal plane at Z = 1.
            var noPlane = Run<GH_IdeaPinGrid>(new IomCreatePinGrid(), new object[] { new Point3d(0, 0, 1), new Point3d(1, 0, 1), new Point3d(0, 1, 1), new Point3d(1, 1, 1) }, null, new GH_IdeaPin("M16"), parts).Value;
            Assert.Equal((1, 1.0), (noPlane.Plane.OriginZ, Math.Abs(noPlane.Plane.Normal.Z)));
        }

        [Fact]
        public void A_pin_grid_without_plate_or_plane_and_with_an_unsupported_part_says_so()
        {
            var twoPositions = new IomCreatePinGrid();
            // Two positions cannot define a plane, so with neither plate nor plane the component
            // reports this error.
            Run<GH_IdeaPinGrid>(twoPositions, new object[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0) }, new GH_IdeaMaterial("S355"), new GH_IdeaPin("M16"), new object[] { new GH_IdeaConnectedMember(new Member()) });
            Assert.Equal(new[] { "Please provide PLATE or PLANE or more than 2 Positions" }, twoPositions.RuntimeMessages(GH_RuntimeMessageLevel.Error));

            var unsupported = new IomCreatePinGrid();
            // A stiffening member is rejected as a pin-grid part. The output is null and the error
            // names Part 1, the first and only part.
            Assert.Null(Run<GH_IdeaPinGrid>(unsupported, new object[] { new Point3d(0, 0, 0) }, new GH_IdeaPlate(Plate()), new GH_IdeaPin("M16"), new object[] { new GH_IdeaStiffeningMember(new Member()) }));
            Assert.Equal(new[] { "Provide Plate or Connected Member for Part 1" }, unsupported.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void A_cut_joins_the_modified_and_the_cutting_part_with_its_settings()
        {
            var plate = Plate();
            var member = new Member();
            var weld = new RhinoWeldProperty { Thickness = 0.005 };

            // Enum inputs go in as their int values. The remaining inputs are extend member, kept
            // part, offset 0.01, weld property and name C1.
            var cut = Run<GH_IdeaCut>(new IomCreateCut(), new GH_IdeaConnectedMember(member), new GH_IdeaPlate(plate), (int)CutMethod.Bearing, true,
                (int)CutOrientation.Parallel, (int)CutPart.KeepPart2, 0.01, new GH_IdeaWeldProp(weld), "C1").Value;

            // The cut holds the very member and plate objects that were passed in, not copies.
            Assert.Same(member, cut.ModifiedObject);
            Assert.Same(plate, cut.CutObject);
            // EnableWeld reads true even though none of the passed inputs is a flag for it.
            Assert.Equal((CutMethod.Bearing, true, CutOrientation.Parallel, CutPart.KeepPart2, 0.01, true, "C1"), (cut.Method, cut.ExtendMember, cut.Orientation, cut.Part, cut.Offset, cut.EnableWeld, cut.Name));
            Assert.Same(weld, cut.Prop);

            // The obsolete component is given only two parts, so every other setting takes its
            // default.
            var older = Run<GH_IdeaCut>(new IomCreateCut_OBSOLETE(), new GH_IdeaPlate(plate), new GH_IdeaNegativeVolumeMember(member)).Value;
            Assert.Equal((CutMethod.Contour, false, CutOrientation.NoDirection, CutPart.KeepPart1, false, ""), (older.Method, older.ExtendMember, older.Orientation, older.Part, older.EnableWeld, older.Name));
            // Hidden exposure keeps the obsolete component off the component ribbon.
            Assert.Equal(GH_Exposure.hidden, new IomCreateCut_OBSOLETE().Exposure);
        }

        [Fact]
        public void A_cut_of_anything_but_a_part_stops()
        {
            // Two bad pairs: a material as the first part, and a pin as the second. Both must stop
            // the component.
            foreach (var inputs in new[] { new object[] { new GH_IdeaMaterial("S355"), new GH_IdeaPlate(Plate()) }, new object[] { new GH_IdeaPlate(Plate()), new GH_IdeaPin("M16") } })
            {
                var component = new IomCreateCut();
                // Each pair gets a fresh component, so its error list holds only that run's
                // message.
                Assert.Null(Run<GH_IdeaCut>(component, inputs));
                Assert.Equal(new[] { "Provide Plate or Connected Member" }, component.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            }
        }
    }
}
