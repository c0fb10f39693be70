/*
 * Tests the export of the job built by StandInJob into workbook bytes, and the UtilMethods helpers
 * around it. Export results are checked by reading the bytes back through WorkbookTests.Import, so
 * each assertion is about the workbook as a reader sees it. The helper tests cover which members
 * may be exported, where a curved beam's arc point lies, how ends and their loads are put in the
 * host's order, unit conversions, and how a grade is picked from the job's setup. Tests that read
 * the setup call StandInJob.SetUp first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using DesignData.SDS2.Setup;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Example;
using GARVEREN.Services;
using Xunit;

// The services write a workbook under a fixed name and keep the last read workbook in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARVEREN.Tests
{
    public class ExportServiceTests
    {
        /// <summary>
        /// This is the member-type mapping for export; ImportCompareTests reuses it, so its
        /// workbooks are exported the same way.
        /// </summary>
        internal static readonly Dictionary<string, string> Mapping = StandInJob.ExportedTypes;

        [Fact]
        public void A_job_exports_to_workbook_bytes_that_hold_what_the_members_make()
        {
            // The arguments 2, 3, 0 become the workbook's version, which is read back below as
            // 2.3.0.
            var details = new ExportService().ExportDataWithBytes(StandInJob.Create(), 2, 3, 0, Mapping);

            Assert.True(details.Success);
            // Reading the bytes back checks that the export made a workbook the reader accepts
            // with no validation errors.
            var model = WorkbookTests.Import(details.ExportData);
            Assert.Empty(model.ValidationErrors);
            Assert.Equal(new Version(2, 3, 0), model.OriginalVersion);
            Assert.Equal(new[] { "A992", "A36" }, model.Objects.OfType<ExcelStructuralMaterial>().Select(m => m.Quality));
            // Sections are listed CS1 to CS4, so CS3 is W10X33. W12X26 appears twice, and the
            // comparison tests show that the second one, CS2, carries A36.
            Assert.Equal(new[] { "W12X26", "W12X26", "W10X33", "L4X4X1/2" }, model.Objects.OfType<ExcelStructuralCrossSection>().Select(c => c.Profile));
            Assert.Equal(8, model.Objects.OfType<ExcelStructuralPointConnection>().Count());
            var members = model.Objects.OfType<ExcelStructuralCurveMember>().ToList();
            Assert.Equal(new[] { "Beam", "Beam", "Column", "WallBracing", "RoofBracing", "Beam" }, members.Select(m => m.Type.ToString()));
            // Only the curved beam has three nodes: its two ends, and the point on the arc in the
            // middle. Its one segment is a three-point arc.
            var curved = members.Single(m => m.Nodes.Length == 3);
            Assert.Equal(ExcelCurveGeometricalShape.Arc3P, curved.Segments.Single().Shape);
            var arcPoint = model.Objects.OfType<ExcelStructuralPointConnection>().Single(n => n.Name == curved.Nodes[1]);
            // The middle node's height is checked in inches to six places.
            Assert.Equal(132, arcPoint.Z.Value.Inches, 6);
            // The member without main material and the welded box column are left out; only the first is an error.
            Assert.Contains("has no main material and was not exported.", Assert.Single(details.Errors));
        }

        [Fact]
        public void A_member_type_without_mapping_is_reported_and_left_out()
        {
            var job = StandInJob.Create();
            // The mapping is copied, so the shared Mapping stays whole for the other tests.
            var mapping = new Dictionary<string, string>(Mapping);
            mapping.Remove("Column");

            var details = new ExportService().ExportDataWithBytes(job, 2, 3, 0, mapping);

            // A missing type mapping is logged as an error but is not a failure. Success stays
            // true, and only the column is dropped, leaving five of the six curve members.
            Assert.True(details.Success);
            Assert.Contains(details.Errors, e => e.Contains("'Column'"));
            Assert.Equal(5, WorkbookTests.Import(details.ExportData).Objects.OfType<ExcelStructuralCurveMember>().Count());
        }
    }

    public class UtilMethodsTests
    {
        [Fact]
        public void Member_checks_leave_out_joists_miscellaneous_members_and_built_up_shapes()
        {
            StandInJob.SetUp();
            Assert.True(UtilMethods.ValidateMemberType(new Beam()));
            Assert.False(UtilMethods.ValidateMemberType(new Joist()));
            Assert.False(UtilMethods.ValidateMemberType(new PythonMember()));
            // A plain shape from the material file passes. A welded box shape fails, and so does a
            // beam with no shape at all.
            Assert.True(UtilMethods.ValidateMainMaterialShape(new Beam { Shape = new Shape("W12X26") }));
            Assert.False(UtilMethods.ValidateMainMaterialShape(new Beam { Shape = new WeldedBoxShape("WB500") }));
            Assert.False(UtilMethods.ValidateMainMaterialShape(new Beam()));
        }

        [Fact]
        public void A_curved_beam_has_its_arc_point_off_the_chord_middle()
        {
            StandInJob.SetUp();
            // This is a straight beam 6000 long along x. With no roll set, it has no arc point.
            var straight = StandInJob.Member<Beam>("W12X26", StandInJob.A992, new Point3D(0, 0, 0), new Point3D(6000, 0, 0));
            Assert.False(UtilMethods.GetCurvedMemberDetails(straight).isCurvedMemberPoint);

            // With an in-radius roll of 200, the arc point lies over the chord's middle at x =
            // 6000 / 2 = 3000, offset 200 in y.
            straight.RollType = RollType.InRadius;
            straight.MidOrdinateRoll = 200;
            var (curved, point) = UtilMethods.GetCurvedMemberDetails(straight);
            Assert.True(curved);
            Assert.Equal(3000, point.X, 6);
            Assert.Equal(200, point.Y, 6);
        }

        /// <summary>
        /// ToList before OrderBy makes each enumeration yield the same objects. So the N set
        /// through First() below sticks, and the instance checks compare real entries.
        /// </summary>
        private static IOrderedEnumerable<ExcelResultInternalForce1D> Loads(params int[] indices)
            => indices.Select(i => new ExcelResultInternalForce1D { Index = i, Member = "B1" }).ToList().OrderBy(l => l.Index);

        [Fact]
        public void Ends_given_against_the_hosts_order_are_reversed_with_their_loads()
        {
            // The ends run from x 6000 to x 0, so they are turned to start at x 0. The loads are
            // reversed with them, so the 5 kN on index 1 ends up on the last entry.
            var rightToLeft = new List<Point3D> { new Point3D(6000, 0, 0), new Point3D(0, 0, 0) };
            var loads = Loads(1, 2, 3);
            loads.First().N = UnitsNet.Force.FromKilonewtons(5);
            var (points, organized) = UtilMethods.OrganizeEndDataPerSDS2(rightToLeft, loads, "Beam");
            Assert.Equal(0, points[0].X);
            Assert.Equal(5, organized.Last().N.Value.Kilonewtons);
            // The reversed loads are numbered 1 to 3 afresh, while the input keeps its own
            // numbers. They are also new objects, so the caller's loads are left as they were.
            Assert.Equal(new int?[] { 1, 2, 3 }, organized.Select(l => l.Index));
            Assert.Equal(new int?[] { 1, 2, 3 }, loads.Select(l => l.Index));
            Assert.NotSame(loads.First(), organized.Last());

            // A column listed from Z 3000 down to 0 is turned to start at the bottom.
            var topDown = new List<Point3D> { new Point3D(0, 0, 3000), new Point3D(0, 0, 0) };
            Assert.Equal(0, UtilMethods.OrganizeEndDataPerSDS2(topDown, Loads(1, 2), "Column").Item1[0].Z);
            // A column goes by height alone: drawn bottom-up it stays, even from the larger x.
            var bottomUp = new List<Point3D> { new Point3D(10, 0, 0), new Point3D(0, 0, 3000) };
            // A column that is already bottom-up comes back as the very list passed in, not a
            // copy.
            Assert.Same(bottomUp, UtilMethods.OrganizeEndDataPerSDS2(bottomUp, Loads(1, 2), "Column").Item1);
        }

        [Fact]
        public void Loads_convert_to_kips_and_kip_inches()
        {
            // 4.4482216152605 kN is one kip. 1 kNm is 1000 / 4448.2216 kip·m × 39.3701 in/m =
            // 8.8507457676 kip-in.
            Assert.Equal(1, UtilMethods.KiloNewtonsToKips(4.4482216152605), 6);
            Assert.Equal(8.8507457676, UtilMethods.KiloNewtonMeterToKipInch(1), 6);
            // A gap of 0.0001 is accepted and a gap of 0.01 is rejected, so IsEqual's tolerance
            // lies between the two.
            Assert.True(UtilMethods.IsEqual(1.0001, 1.0002));
            Assert.False(UtilMethods.IsEqual(1.0, 1.01));
        }

        [Fact]
        public void Grades_are_found_through_the_mapping_in_the_setup_of_the_sections_family()
        {
            StandInJob.SetUp();
            // Only the Wide flange family has a mapping here: S355 in the workbook stands for the
            // host's A992.
            var mapping = new List<GradeMatchingModel>
            {
                new GradeMatchingModel { Type = "Wide flange", GetSelections = new List<Selection> { new Selection { GarverenObject = "S355", SDS2Object = "A992" } } }
            };
            var setup = DesignData.SDS2.Setup.Job.Get();

            // W12X26 is a wide flange, and S355 maps to A992, which the setup's Wide flange list
            // holds. So that same Grade object comes back, with an empty error.
            Assert.Same(StandInJob.A992, UtilMethods.GetSteelGrade("W12X26", "S355", MaterialFile.Get(), setup, mapping, out var error));
            Assert.Equal(string.Empty, error);
            // The angle has no mapping, so the name A36 is looked up as it stands, and it is
            // found.
            Assert.Same(StandInJob.A36, UtilMethods.GetSteelGrade("L4X4X1/2", "A36", MaterialFile.Get(), setup, mapping, out error));

            // S275 neither maps nor appears in the list, so the section falls back to A992 and the
            // error text says so.
            Assert.Same(StandInJob.A992, UtilMethods.GetSteelGrade("W12X26", "S275", MaterialFile.Get(), setup, mapping, out error));
            Assert.Equal("Grade 'S275' is not among the job's Wide flange grades; section 'W12X26' takes 'A992'.", error);

            // An unknown section gives null, because no family, and so no grade list, can be
            // chosen.
            Assert.Null(UtilMethods.GetSteelGrade("XYZ1", "S275", MaterialFile.Get(), setup, mapping, out error));
            Assert.Equal("No grade was set for section 'XYZ1': its family of shapes is not known.", error);
            // Both names start with HSS. The width-by-width-by-wall form is a tube, and the
            // diameter-by-wall form is a pipe.
            Assert.Equal(("Tube", SteelGradeList.Tube), UtilMethods.GetProfileProperties("HSS6X6X1/4"));
            Assert.Equal(("Pipe", SteelGradeList.Pipe), UtilMethods.GetProfileProperties("HSS6.625X0.280"));
        }
    }
}
