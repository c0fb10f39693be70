/*
 * Tests reading a workbook, importing it into a job, and comparing a workbook with a job and then
 * applying the comparison's rows. Each test makes its workbook by exporting the job that
 * StandInJob builds, editing the read-back objects and writing them to a file, which the services
 * then read. Comparison rows are keyed by piecemark. Changes reduces a row to the kinds of change
 * it reports, and the tests match those against each edit. After ImportDataWithFilter applies the
 * rows, several tests compare again to show that the job now matches the workbook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DesignData.SDS2.Database;
using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Example;
using GARVEREN.Services;
using UnitsNet;
using Xunit;
using Job = DesignData.SDS2.Database.Job;

namespace GARVEREN.Tests
{
    public class ImportCompareTests
    {
        private static readonly Dictionary<string, string> MemberTypes = StandInJob.ImportedTypes;

        /// <summary>
        /// Maps A992 and A36 to themselves for the Wide flange family, so an unedited workbook
        /// shows no grade change. Any other grade has no entry.
        /// </summary>
        private static readonly List<GradeMatchingModel> Grades = new List<GradeMatchingModel>
        {
            new GradeMatchingModel { Type = "Wide flange", GetSelections = new List<Selection> { new Selection { GarverenObject = "A992", SDS2Object = "A992" }, new Selection { GarverenObject = "A36", SDS2Object = "A36" } } }
        };

        /// <summary>A stand-in job (without its member that lacks a main material) and its workbook, edited.</summary>
        private static (Job job, string path) JobAndWorkbook(Action<List<IExcelModuleObject>> edit = null, Action<Job> editJob = null)
        {
            var job = StandInJob.Create();
            // The export leaves out a member that has no main material, so such a member is
            // dropped from the job before exporting.
            job.Members.RemoveAll(handle => !Member.Get(handle).GetMaterial().Any(material => material.IsMain));
            // editJob runs before the export, so its changes land in the workbook as well as in
            // the job.
            editJob?.Invoke(job);
            // Exporting and reading back means the edits work on the objects a reader gets, with
            // names such as N1 and CS1.
            var objects = WorkbookTests.Import(new ExportService().ExportDataWithBytes(job, 2, 3, 0, ExportServiceTests.Mapping).ExportData).Objects.ToList();
            edit?.Invoke(objects);
            // A fresh GUID gives each call its own file.
            var path = Path.Combine(Path.GetTempPath(), $"garveren-{Guid.NewGuid()}.xlsx");
            // The file is written with version 2.3.0, the version the export used.
            File.WriteAllBytes(path, WorkbookTests.Export(objects, new Version(2, 3, 0)));
            return (job, path);
        }

        /// <summary>
        /// The thresholds 1, 1, 1 and the kinds Bolted and Shear match the import calls below. The
        /// caller's guids dictionary can be handed on to the import afterwards.
        /// </summary>
        private static List<ComparisonResultDetails> Compare(Job job, string path, Dictionary<string, string> guids = null)
            => new CompareService().GetComparisonResult(1, path, job, new Dictionary<string, string>(), MemberTypes, guids ?? new Dictionary<string, string>(), Grades, 1, 1, 1, "Bolted", "Shear");

        /// <summary>
        /// Keeps only the modified details, named by host type. The detail's name is appended only
        /// when the whole row is MODIFIED, and duplicates are dropped in first-seen order, so B2
        /// gives NODES and MATERIAL:A992.
        /// </summary>
        private static string[] Changes(ComparisonResultDetails row)
            => row.MemberDetails.Where(d => d.Status == STATUS.MODIFIED).Select(d => d.SDS2Type + (string.IsNullOrEmpty(d.Name) || row.MemberStatus != STATUS.MODIFIED ? "" : ":" + d.Name)).Distinct().ToArray();

        /// <summary>
        /// The match is on the piecemark followed by a space, so "B1" cannot match a longer mark
        /// that starts with B1.
        /// </summary>
        private static ExcelStructuralCurveMember Curve(List<IExcelModuleObject> objects, string piecemark)
            => objects.OfType<ExcelStructuralCurveMember>().Single(m => m.Name.StartsWith(piecemark + " "));

        /// <summary>
        /// Adds one permanent load group and one static load case, then two results on the member.
        /// Index 1 takes n, vz and my as given, and index 2 takes each of them negated.
        /// </summary>
        private static void EndLoads(List<IExcelModuleObject> objects, string member, double vz, double my, double n)
        {
            objects.Add(new ExcelStructuralLoadGroup { Name = "LG", Id = Guid.NewGuid(), LoadGroupType = ExcelLoadGroupType.Permanent, Relation = ExcelRelation.Standard });
            objects.Add(new ExcelStructuralLoadCase { Name = "LC", Id = Guid.NewGuid(), ActionType = ExcelActionType.Permanent, LoadGroup = "LG", LoadType = ExcelLoadCaseType.Static });
            // With n = 20, for example, index 1 gets 20 kN and index 2 gets −20 kN, which the
            // import turns into tension at one end and compression at the other.
            foreach (var (index, sign) in new[] { (1, 1), (2, -1) })
                objects.Add(new ExcelResultInternalForce1D { ResultOn = ExcelResultOn.OnBeam, Member = member, ResultFor = ExcelResultFor.LoadCase, LoadCase = "LC", Index = index,
                    Section = Length.Zero, N = Force.FromKilonewtons(sign * n), Vy = Force.Zero, Vz = Force.FromKilonewtons(sign * vz), Mx = Torque.Zero, My = Torque.FromKilonewtonMeters(sign * my), Mz = Torque.Zero });
        }

        [Fact]
        public void A_workbook_gives_its_member_types_profiles_and_objects()
        {
            var (_, path) = JobAndWorkbook();
            var service = new ImportService();

            // Types and profiles are distinct and in first-seen order, so W12X26 is listed once
            // although two sections use it.
            var (types, profiles) = service.ParseFile(path);
            var model = service.ReadGARVERENFile(path);
            // There are no force results, because no loads were added to this workbook.
            var (members, nodes, sections, materials, forces) = service.GetFilteredExcelModuleObjects(model);
            // The second filter keys nodes, sections and materials by name. N8 is at the 132 in
            // height the export test checks for the arc point.
            var (_, nodesByName, sectionsByName, materialsByName) = service.GetFilteredExcelModuleObjects2(model);

            Assert.Equal(new[] { "Beam", "Column", "WallBracing", "RoofBracing" }, types);
            Assert.Equal(new[] { "W12X26", "W10X33", "L4X4X1/2" }, profiles);
            Assert.Equal(model.Objects.Count, service.ParseInputFile(path).Count);
            Assert.Equal((6, 8, 4, 2, 0), (members.Count, nodes.Count, sections.Count, materials.Count, forces.Count));
            Assert.Equal("W10X33", sectionsByName["CS3"].Profile);
            Assert.Equal(132, nodesByName["N8"].Z.Value.Inches, 6);
            Assert.Equal(new[] { "A992", "A36" }, materialsByName.Keys);
            Assert.Equal(2, service.GetFilteredExcelStructuralMaterislObjects(model).Count);
        }

        [Fact]
        public void A_workbook_imports_into_a_job_with_one_member_per_known_curve_member()
        {
            var (_, path) = JobAndWorkbook();
            var job = new Job();
            var service = new ImportService();
            var progress = new List<string>();
            // Collects each progress text, so the stages the import reports can be checked.
            service.ProgressUpdated += (sender, e) => progress.Add(e.ProgressText);

            var log = service.ImportData(path, job);

            var members = job.Members.Select(Member.Get).ToList();
            // Only the Beam and Column types become members: B1, B2, C3 and the curved B6. The two
            // braces do not.
            Assert.Equal(new[] { "Beam", "Beam", "Column", "Beam" }, members.Select(m => m.MemberType.Name));
            Assert.Equal(new[] { "W12X26", "W12X26", "W10X33", "W12X26" }, members.Select(m => m.Shape.SectionSize));
            Assert.Equal(0, new Point3D(240, 0, 120).CalculateDistanceTo(members[0].Ends[1].Location), 6);
            var curved = (Beam)members[3];
            // The curved beam comes back as a camber roll. The mid-ordinate is rounded to six
            // places so floating-point error does not fail the check.
            Assert.Equal((RollType.InCamber, 12.0), (curved.RollType, Math.Round(curved.MidOrdinateRoll, 6)));
            Assert.Equal(new[] { "Curving members: 100%" }, progress);
            // The braces' types name no member kind of the host.
            Assert.False(log.Success);
            // There are two errors, one per brace, and Success is false. Compare the grade
            // fallback further down, which logs an error yet keeps Success true.
            Assert.Equal(2, log.Errors.Count);
        }

        [Fact]
        public void Import_reports_an_unknown_profile_and_a_job_it_cannot_lock()
        {
            var (_, path) = JobAndWorkbook();
            // MaterialFile.Get() returns one shared instance, so the removal lasts beyond this
            // import. Only C3 uses W10X33, so three of the four members are made.
            DesignData.SDS2.Setup.MaterialFile.Get().Shapes.RemoveAll(shape => shape.SectionSize == "W10X33");
            var job = new Job();

            var log = new ImportService().ImportData(path, job);

            Assert.Contains("The material file holds no shape 'W10X33'.", log.Errors);
            Assert.Equal(3, job.Members.Count);

            var locked = new Job { LockedByAnotherUser = true };
            // SetUp runs again because the removal above changed the shared material file.
            StandInJob.SetUp();
            log = new ImportService().ImportData(path, locked);
            Assert.Contains("The job could not be locked, so no members were changed.", log.Errors);
            // Nothing is added to a job that cannot be locked.
            Assert.Empty(locked.Members);
        }

        [Fact]
        public void Comparison_finds_each_kind_of_change_and_applying_it_brings_the_job_in_line()
        {
            var (job, path) = JobAndWorkbook(objects =>
            {
                // Moving N3 to x 500 makes B2 report NODES, and after the import B2's end 1 lies
                // at x 500.
                objects.OfType<ExcelStructuralPointConnection>().Single(n => n.Name == "N3").X = Length.FromInches(500);
                // CS3 is C3's section, so C3 reports SECTIONSIZE.
                objects.OfType<ExcelStructuralCrossSection>().Single(c => c.Name == "CS3").Profile = "W12X26";
                // B2 uses CS2, so the new material shows as MATERIAL:A992 on B2.
                objects.OfType<ExcelStructuralCrossSection>().Single(c => c.Name == "CS2").Material = "A992";
                // The new type makes H5 a different member: its row is DELETED and a Vertical
                // Brace row is ADDED.
                Curve(objects, "H5").Type = "wall bracing";
                objects.Remove(Curve(objects, "B6"));
                // A straight beam on the existing nodes N4 and N2 with section CS1 becomes an
                // ADDED Beam row.
                objects.Add(new ExcelStructuralCurveMember { Name = "NEW", Id = Guid.NewGuid(), CrossSection = "CS1", Nodes = new[] { "N4", "N2" }, Type = "beam",
                    Segments = new[] { new ExcelCurveShape(ExcelCurveGeometricalShape.Line) }, LCSAdjustmentLCS = ExcelCurveLCSType.VectorZ,
                    LCSAdjustmentX = Length.Zero, LCSAdjustmentY = Length.Zero, LCSAdjustmentZ = Length.FromMeters(1) });
                // On B1: 40 kN of shear, −30 kNm of moment and 20 kN of axial force at index 1,
                // each negated at index 2, and all of them beyond thresholds of 1.
                EndLoads(objects, Curve(objects, "B1").Name, 40, -30, 20);
            });
            // The same dictionary goes to this comparison, to the import and to the second
            // comparison.
            var guids = new Dictionary<string, string>();

            var rows = Compare(job, path, guids);

            // ADDED rows are checked separately below. All the other rows are keyed by piecemark.
            var byMark = rows.Where(r => r.MemberStatus != STATUS.ADDED).ToDictionary(r => r.PieceMark);
            // Index 1 reports at the left end, with tension from +20 kN. Index 2 reports at the
            // right end, with compression from −20 kN. Shear is reported on the left only.
            Assert.Equal(new[] { "SHEARLOAD:LEFT", "MOMENTLOAD:LEFT", "MOMENTTYPE:LEFT", "CONNECTIONTYPE:LEFT", "TENSIONLOAD:LEFT", "MOMENTLOAD:RIGHT", "MOMENTTYPE:RIGHT", "CONNECTIONTYPE:RIGHT", "COMPRESSIONLOAD:RIGHT" }, Changes(byMark["B1"]));
            Assert.Equal(new[] { "NODES", "MATERIAL:A992" }, Changes(byMark["B2"]));
            Assert.Equal(new[] { "SECTIONSIZE:CS3" }, Changes(byMark["C3"]));
            Assert.Equal(STATUS.UNCHANGED, byMark["V4"].MemberStatus);
            // C8 has no curve member in the workbook, so it is DELETED like the removed B6 and the
            // retyped H5.
            Assert.Equal(new[] { STATUS.DELETED, STATUS.DELETED, STATUS.DELETED }, new[] { "H5", "B6", "C8" }.Select(m => byMark[m].MemberStatus));
            Assert.Equal(new[] { "Vertical Brace", "Beam" }, rows.Where(r => r.MemberStatus == STATUS.ADDED).Select(r => r.MemberType));

            var service = new ImportService();
            var progress = new List<string>();
            service.ProgressUpdated += (sender, e) => progress.Add(e.ProgressText);
            // Applies the rows to the same job, with the thresholds, connection kinds and guids
            // the comparison used.
            var (log, mapping) = service.ImportDataWithFilter(job, rows, new Dictionary<string, string>(), Grades, new List<ComparisonResultDetails>(), job, guids, 1, 1, 1, "Bolted", "Shear");

            Assert.True(log.Success, string.Join(" | ", log.Errors));
            // Two mapping entries and progress in steps of 50% match the two ADDED rows.
            Assert.Equal(2, mapping.Count);
            Assert.Equal(new[] { "Adding members: 50%", "Adding members: 100%" }, progress.Where(p => p.StartsWith("Adding")));
            var members = job.Members.Select(Member.Get).ToDictionary(m => m.Piecemark);
            Assert.Equal(500, members["B2"].Ends[1].Location.X, 6);
            Assert.Equal("A992", members["B2"].Grade.Name);
            Assert.Equal("W12X26", members["C3"].Shape.SectionSize);
            var b1 = members["B1"];
            // 40 / 4.4482 = 8.992358 kips of shear, with the auto flag off so this value stands.
            // The left end becomes a bolted moment connection with a shear tab.
            Assert.Equal((false, 8.992358, MomentType.Bolted, typeof(ShearTabSpecification)),
                (b1.Ends[0].IsAutoShearLoad, Math.Round(b1.Ends[0].ShearLoad, 6), b1.Ends[0].MomentSpecification.MomentType, b1.Ends[0].ConnectionComponent.InputSpecification.GetType()));
            // −30 kNm × 8.8507 = −265.5 kip-in, and 20 / 4.4482 = 4.5 kips, as tension on the left
            // and compression on the right.
            Assert.Equal((-265.5, 4.5, 4.5), (Math.Round(b1.Ends[0].MomentLoad, 1), Math.Round(b1.Ends[0].TensionLoad, 1), Math.Round(b1.Ends[1].CompressionLoad, 1)));
            // V9, the added vertical brace, gets a brace plate connection.
            Assert.IsType<VertBracePlateSpecification>(members["V9"].Ends[0].ConnectionComponent.InputSpecification);

            var after = Compare(job, path, guids);
            // Deleted rows are skipped here. Every other row must now be UNCHANGED.
            Assert.All(after.Where(r => r.MemberStatus != STATUS.DELETED), row => Assert.Equal(STATUS.UNCHANGED, row.MemberStatus));
        }

        [Fact]
        public void End_loads_under_the_thresholds_change_nothing()
        {
            // Puts 4 kN of shear and axial force and 0.1 kNm of moment on B1.
            var (job, path) = JobAndWorkbook(objects => EndLoads(objects, Curve(objects, "B1").Name, 4, 0.1, 4));

            var row = new CompareService().GetComparisonResult(1, path, job, new Dictionary<string, string>(), MemberTypes, new Dictionary<string, string>(), Grades, 1, 1, 1, "Bolted", "Shear")
                .Single(r => r.PieceMark == "B1");
            // This is the same comparison with the second and third thresholds lowered to 0.5.
            var strict = new CompareService().GetComparisonResult(1, path, job, new Dictionary<string, string>(), MemberTypes, new Dictionary<string, string>(), Grades, 1, 0.5, 0.5, "Bolted", "Shear")
                .Single(r => r.PieceMark == "B1");

            // 4 kN is 0.9 kips of shear and tension, 0.1 kNm is 0.885 kip-in: under thresholds of 1, over 0.5 and 0.9.
            Assert.Equal(STATUS.UNCHANGED, row.MemberStatus);
            // The first threshold stays 1, so no shear is reported, while the moment and axial
            // changes pass the two lowered thresholds.
            Assert.Equal(new[] { "MOMENTLOAD:LEFT", "MOMENTTYPE:LEFT", "CONNECTIONTYPE:LEFT", "TENSIONLOAD:LEFT", "MOMENTLOAD:RIGHT", "MOMENTTYPE:RIGHT", "CONNECTIONTYPE:RIGHT", "COMPRESSIONLOAD:RIGHT" }, Changes(strict));
        }

        [Fact]
        public void A_workbook_type_or_quality_without_a_mapping_is_compared_as_it_stands()
        {
            var (job, path) = JobAndWorkbook(objects =>
            {
                var material = objects.OfType<ExcelStructuralMaterial>().Single(m => m.Name == "A36");
                (material.Name, material.Quality) = ("A572", "A572");
                // Every section that used A36 now names A572, so the renamed material is still
                // referenced.
                foreach (var section in objects.OfType<ExcelStructuralCrossSection>().Where(c => c.Material == "A36")) section.Material = "A572";
            });
            // Column is dropped from the type mapping, yet C3 still compares as UNCHANGED.
            var types = MemberTypes.Where(type => type.Key != "Column").ToDictionary(type => type.Key, type => type.Value);

            var rows = new CompareService().GetComparisonResult(1, path, job, new Dictionary<string, string>(), types, new Dictionary<string, string>(), Grades, 1, 1, 1, "Bolted", "Shear");

            var byMark = rows.Where(r => r.MemberStatus != STATUS.ADDED).ToDictionary(r => r.PieceMark);
            Assert.Equal(STATUS.UNCHANGED, byMark["C3"].MemberStatus);
            // B2's section used A36, so B2 now reports A572.
            Assert.Equal(new[] { "MATERIAL:A572" }, Changes(byMark["B2"]));

            var (log, _) = new ImportService().ImportDataWithFilter(job, rows, new Dictionary<string, string>(), Grades, new List<ComparisonResultDetails>(), job, new Dictionary<string, string>(), 1, 1, 1, "Bolted", "Shear");
            Assert.True(log.Success, string.Join(" | ", log.Errors));
            // A572 has no Wide flange entry in Grades and is not in the setup, so B2's W12X26
            // falls back to A992. The error is logged while Success stays true.
            Assert.Equal(new[] { "Grade 'A572' is not among the job's Wide flange grades; section 'W12X26' takes 'A992'." }, log.Errors);
        }

        [Fact]
        public void A_column_listed_top_down_gets_its_end_loads_at_the_host_ends()
        {
            // The workbook lists C3 top, then bottom: 150 kN tension at the top, 150 kN compression at the bottom,
            // and 20 kN (4.496 kips) of shear at both spliced ends.
            var (job, path) = JobAndWorkbook(objects =>
            {
                var column = Curve(objects, "C3");
                // With the nodes reversed, C3 is listed top first, so index 1 of the loads belongs
                // to the top.
                column.Nodes = column.Nodes.Reverse().ToArray();
                EndLoads(objects, column.Name, 0, 0, 150);
                // Every force result, here only C3's, also gets 20 kN of Vy.
                foreach (var force in objects.OfType<ExcelResultInternalForce1D>()) force.Vy = Force.FromKilonewtons(20);
            }, editJob =>
            {
                // Because editJob runs before the export, the splice plates are in both the job
                // and the workbook.
                foreach (var end in editJob.Members.Select(Member.Get).Single(m => m.Piecemark == "C3").Ends)
                    end.ConnectionComponent.InputSpecification = new SplicePlateSpecification();
            });

            var rows = Compare(job, path);
            var (log, _) = new ImportService().ImportDataWithFilter(job, rows, new Dictionary<string, string>(), Grades, new List<ComparisonResultDetails>(), job, new Dictionary<string, string>(), 1, 1, 1, "Bolted", "Shear");

            Assert.True(log.Success, string.Join(" | ", log.Errors));
            var c3 = job.Members.Select(Member.Get).Single(m => m.Piecemark == "C3");
            // 150 / 4.4482 = 33.7 kips. The host keeps end 0 at the bottom, Z 0, and end 1 at Z
            // 120.
            Assert.Equal((0.0, 33.7), (c3.Ends[0].Location.Z, Math.Round(c3.Ends[0].CompressionLoad, 1)));
            Assert.Equal((120.0, 33.7), (c3.Ends[1].Location.Z, Math.Round(c3.Ends[1].TensionLoad, 1)));
            Assert.Equal((4.5, 4.5), (c3.Ends[0].ShearLoad, c3.Ends[1].ShearLoad));
            // A comparison after the import finds nothing left to change on C3.
            Assert.Equal(STATUS.UNCHANGED, Compare(job, path).Single(r => r.PieceMark == "C3").MemberStatus);
        }

        [Fact]
        public void A_beam_with_swapped_ends_matches_and_moves_the_end_it_names()
        {
            var (job, path) = JobAndWorkbook(objects =>
            {
                // B1's ends are swapped, so the workbook lists its end 0 (x 240) as N1 and its end 1 (x 0) as N2.
                objects.OfType<ExcelStructuralPointConnection>().Single(n => n.Name == "N2").Z = Length.FromInches(130);
            }, editJob => Member.Get(editJob.Members[0]).SwapEnds = true);
            var b1 = Member.Get(job.Members[0]);
            Assert.Equal(240, b1.Ends[0].Location.X);

            var rows = Compare(job, path);
            // The swapped ends raise no change of their own; only the moved node is reported.
            Assert.Equal(new[] { "NODES" }, Changes(rows.Single(r => r.PieceMark == "B1")));

            var (log, _) = new ImportService().ImportDataWithFilter(job, rows, new Dictionary<string, string>(), Grades, new List<ComparisonResultDetails>(), job, new Dictionary<string, string>(), 1, 1, 1, "Bolted", "Shear");
            Assert.True(log.Success);
            // End 1, the one N2 names, rises to Z 130, while end 0 stays at 120.
            Assert.Equal((120, 130), (b1.Ends[0].Location.Z, b1.Ends[1].Location.Z));
        }
    }
}
