// The host's part of the example: a job of the steel-detailing stand-in (stubs/SDS2), filled in code.
using System.Collections.Generic;
using DesignData.SDS2.Database;
using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using DesignData.SDS2.Setup;

namespace GARVEREN.Example
{
    /// <summary>Lengths are in inches, as the host keeps them.</summary>
    public static class StandInJob
    {
        public static readonly Grade A992 = new Grade { Name = "A992" };
        public static readonly Grade A36 = new Grade { Name = "A36" };

        /// <summary>The workbook member type each member kind is exported as, as the export window maps them.</summary>
        public static readonly Dictionary<string, string> ExportedTypes = new Dictionary<string, string>
        {
            { "Beam", "beam" }, { "Column", "column" }, { "HorizontalBrace", "roof bracing" }, { "VerticalBrace", "wall bracing" }
        };

        /// <summary>The member kind, by the name the comparison shows, each workbook member type is read as.</summary>
        public static readonly Dictionary<string, string> ImportedTypes = new Dictionary<string, string>
        {
            { "Beam", "Beam" }, { "Column", "Column" }, { "RoofBracing", "Horizontal Brace" }, { "WallBracing", "Vertical Brace" }
        };

        /// <summary>The shapes of the material file and the grades of the job's setup.</summary>
        public static void SetUp()
        {
            var shapes = MaterialFile.Get().Shapes;
            shapes.Clear();
            shapes.AddRange(new Shape[] { new Shape("W12X26"), new Shape("W10X33"), new Shape("L4X4X1/2"), new WeldedBoxShape("WB500") });
            var grades = DesignData.SDS2.Setup.Job.Get().SteelGrades;
            grades[SteelGradeList.WideFlange] = new List<Grade> { A992, A36 };
            grades[SteelGradeList.Angle] = new List<Grade> { A36 };
        }

        public static T Member<T>(string shape, Grade grade, Point3D start, Point3D end) where T : Member, new()
        {
            var member = new T { Shape = shape == null ? null : MaterialFile.Get().Find(shape), Grade = grade };
            member.Ends[0].Location = start;
            member.Ends[1].Location = end;
            return member;
        }

        /// <summary>Beams, a column, braces, a curved beam, two grades and two shapes, one member without main material
        /// and one whose welded box shape the export leaves out.</summary>
        public static DesignData.SDS2.Database.Job Create()
        {
            SetUp();
            var job = new DesignData.SDS2.Database.Job();
            var curved = Member<Beam>("W12X26", A992, new Point3D(0, 240, 120), new Point3D(240, 240, 120));
            curved.RollType = RollType.InCamber;
            curved.MidOrdinateRoll = 12;
            var noMainMaterial = Member<Beam>("W12X26", A36, new Point3D(0, 0, 240), new Point3D(240, 0, 240));
            noMainMaterial.Materials.Add(new Material { IsMain = false, Grade = A36 });
            var members = new Member[]
            {
                Member<Beam>("W12X26", A992, new Point3D(0, 0, 120), new Point3D(240, 0, 120)),
                Member<Beam>("W12X26", A36, new Point3D(240, 0, 120), new Point3D(480, 0, 120)),
                Member<Column>("W10X33", A992, new Point3D(0, 0, 0), new Point3D(0, 0, 120)),
                Member<VerticalBrace>("L4X4X1/2", A36, new Point3D(240, 0, 0), new Point3D(0, 0, 120)),
                Member<HorizontalBrace>("L4X4X1/2", A36, new Point3D(0, 0, 120), new Point3D(240, 240, 120)),
                curved,
                noMainMaterial,
                Member<Column>("WB500", A992, new Point3D(480, 0, 0), new Point3D(480, 0, 120)),
            };
            using (var transaction = new Transaction(job, new ImmediateLockHandler(), ignoreWarnings: false))
            {
                foreach (var member in members) transaction.Add(member);
                transaction.Lock();
                transaction.Commit(true);
            }

            return job;
        }
    }
}
