using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using DesignData.SDS2.Setup;
using GARVEREN.DataAccess.Models.Results;
using UnitsNet;

namespace GARVEREN.Services
{
    /// <summary>
    /// Checks, conversions and lookups shared by the export, import and compare services and the export window.
    /// </summary>
    public static class UtilMethods
    {
        /// <summary> Validating the memberType
        /// </summary>
        /// <param name="member"></param>
        public static bool ValidateMemberType(Member member)
        {
            // Member kinds not listed here are accepted.
            return member switch
            {
                LegacyMiscellaneous => false,
                Miscellaneous => false,
                PythonMember => false,
                Joist => false,
                _ => true,
            };
        }
        /// <summary>
        /// Validation for member should exclude welded box, welded wide flange, cruciform and round bar shapes
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public static bool ValidateMainMaterialShape(Member member)
        {
            // A member without a shape fails validation. Welded box, welded wide flange, cruciform
            // and round bar shapes are excluded, and all other shapes pass.
            if (member.Shape != null)
            {
                var shape = member.Shape;
                switch (shape)
                {
                    case WeldedBoxShape weldedBoxShape:
                        return false;
                    case WeldedWideFlangeShape weldedWideFlangeShape:
                        return false;
                    case CruciformShape cruciformShape:
                        return false;
                    case RoundBarShape roundBarShape:
                        return false;
                    default:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A beam rolled to a curve has a middle point off the chord between its ends: the chord's middle moved by the
        /// mid-ordinate along the local axis the beam is rolled about (y in radius, z in camber).
        /// </summary>
        public static (bool isCurvedMemberPoint, Point3D curvedMemberMinPoint) GetCurvedMemberDetails(Beam beam)
        {
            if (beam.RollType == RollType.None || beam.MidOrdinateRoll == 0)
            {
                return (false, default);
            }

            var start = beam.Ends[0].Location;
            var middle = start + (beam.Ends[1].Location - start) * 0.5;
            var axes = beam.ToGlobalCoordinates;
            var offset = beam.RollType == RollType.InCamber ? axes.ZAxis : axes.YAxis;
            return (true, middle + offset * beam.MidOrdinateRoll);
        }

        /// <summary>
        /// The detailing host numbers a column's ends from the bottom up and any other member's from the end of smaller x
        /// (then y, then z). Nodes given the other way round are reversed, and the load rows' indices with them, so that
        /// end 0 and the index 1 loads stay together.
        /// </summary>
        public static (List<Point3D>, IOrderedEnumerable<ExcelResultInternalForce1D>) OrganizeEndDataPerSDS2(List<Point3D> points, IOrderedEnumerable<ExcelResultInternalForce1D> loads, string memberType)
        {
            if (!IsReversed(points.First(), points.Last(), memberType))
            {
                return (points, loads);
            }

            return (Enumerable.Reverse(points).ToList(), Reverse(loads));
        }

        public static (CurveMemberPointDetails curveMemberPointDetails, IOrderedEnumerable<ExcelResultInternalForce1D> organizedExcelResultInternalForce1Ds) OrganizeEndDataPerSDS2(CurveMemberPointDetails curveMemberPointDetails, IOrderedEnumerable<ExcelResultInternalForce1D> loads, string memberType)
        {
            if (!IsReversed(curveMemberPointDetails.Nodes.First().Location, curveMemberPointDetails.Nodes.Last().Location, memberType))
            {
                return (curveMemberPointDetails, loads);
            }

            var reversed = new CurveMemberPointDetails
            {
                GARVERENId = curveMemberPointDetails.GARVERENId,
                CurveMemberName = curveMemberPointDetails.CurveMemberName,
                CrossSectionName = curveMemberPointDetails.CrossSectionName,
                Type = curveMemberPointDetails.Type,
                LCSRotation = curveMemberPointDetails.LCSRotation,
                Nodes = Enumerable.Reverse(curveMemberPointDetails.Nodes).ToList()
            };
            return (reversed, Reverse(loads));
        }

        private static bool IsReversed(Point3D start, Point3D end, string memberType)
        {
            if (string.Equals(memberType?.Replace(" ", string.Empty), nameof(MemberType.Column), StringComparison.OrdinalIgnoreCase))
            {
                return start.Z > end.Z;
            }

            return start.X != end.X ? start.X > end.X : start.Y != end.Y ? start.Y > end.Y : start.Z > end.Z;
        }

        private static IOrderedEnumerable<ExcelResultInternalForce1D> Reverse(IOrderedEnumerable<ExcelResultInternalForce1D> loads)
        {
            // Copies, so the rows the import details hold keep their own indices.
            var rows = loads.ToList();
            var first = rows.Min(row => row.Index);
            var last = rows.Max(row => row.Index);
            return rows.Select(row => new ExcelResultInternalForce1D
            {
                ResultOn = row.ResultOn, Member = row.Member, MemberRib = row.MemberRib, ResultFor = row.ResultFor,
                LoadCase = row.LoadCase, LoadCombination = row.LoadCombination, CombinationKey = row.CombinationKey,
                Index = first + last - row.Index, Section = row.Section,
                N = row.N, Vy = row.Vy, Vz = row.Vz, Mx = row.Mx, My = row.My, Mz = row.Mz
            }).OrderBy(row => row.Index);
        }

        /// <summary>
        /// The member types whose ends follow the member's swap-ends flag; looked up in any letter case.
        /// </summary>
        public static HashSet<string> GetValidSwapMemberTypes()
            => new HashSet<string>(new[] { "Beam", "Horizontal Brace", "Vertical Brace" }, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The member kinds the host creates, by kind name, with the name the comparison shows.
        /// </summary>
        public static Dictionary<string, string> GetSDSmemberTypesDict() => new Dictionary<string, string>
        {
            { "Beam", "Beam" }, { "Column", "Column" }, { "Joist", "Joist" },
            { "HorizontalBrace", "Horizontal Brace" }, { "VerticalBrace", "Vertical Brace" }
        };

        /// <summary>
        /// The same names, looked up by a member's type name.
        /// </summary>
        public static Dictionary<string, string> GetSDSmemberTypesDictNames() => GetSDSmemberTypesDict();

        public static string GetKeyFromValue(Dictionary<string, string> dictionary, string value)
            => dictionary.FirstOrDefault(pair => string.Equals(pair.Value, value, StringComparison.OrdinalIgnoreCase)).Key;

        /// <summary>
        /// The family of shapes a section size belongs to, read from its designation ("W12X26", "HSS6X6X1/4",
        /// "L4X4X1/2"), with the grade list of that family; no family for a designation it does not know.
        /// </summary>
        public static (string matType, SteelGradeList steelGradeList) GetProfileProperties(string sectionSize)
        {
            var designation = (sectionSize ?? string.Empty).Trim().ToUpperInvariant();
            var prefix = new string(designation.TakeWhile(char.IsLetter).ToArray());
            switch (prefix)
            {
                case "W": case "HP": case "M": case "S":
                    return ("Wide flange", SteelGradeList.WideFlange);
                case "C": case "MC":
                    return ("Channel", SteelGradeList.Channel);
                case "L":
                    return ("Angle", SteelGradeList.Angle);
                case "WT": case "MT": case "ST":
                    return ("Tee", SteelGradeList.Tee);
                case "HSS":
                    return designation.Count(c => c == 'X') == 2 ? ("Tube", SteelGradeList.Tube) : ("Pipe", SteelGradeList.Pipe);
                case "PIPE":
                    return ("Pipe", SteelGradeList.Pipe);
                default:
                    return (null, default);
            }
        }

        /// <summary>
        /// The job's grade for a workbook grade: the grade mapping of the section's family turns the workbook grade into
        /// the host's, which the setup's grade list of that family must hold. Otherwise the list's first grade is taken
        /// and the error says why.
        /// </summary>
        public static Grade GetSteelGrade(string sectionSize, string grade, MaterialFile materialFile, DesignData.SDS2.Setup.Job setupJob, List<GradeMatchingModel> gradeMapping, out string error)
        {
            error = string.Empty;
            var (matType, steelGradeList) = GetProfileProperties(sectionSize);
            if (matType == null)
            {
                error = $"No grade was set for section '{sectionSize}': its family of shapes is not known.";
                return null;
            }

            var selection = gradeMapping?.FirstOrDefault(mapping => mapping.Type == matType)?.GetSelections.FirstOrDefault(s => s.GarverenObject == grade);
            var gradeName = selection?.SDS2Object ?? grade;
            var grades = setupJob.SteelGrades.TryGetValue(steelGradeList, out var list) ? list : new List<Grade>();
            var found = grades.FirstOrDefault(g => string.Equals(g.Name, gradeName, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                found = grades.FirstOrDefault();
                error = $"Grade '{gradeName}' is not among the job's {matType} grades; section '{sectionSize}' takes '{found?.Name}'.";
            }

            return found;
        }

        public static double KiloNewtonsToKips(double kiloNewtons) => Force.FromKilonewtons(kiloNewtons).KilopoundsForce;

        public static double KiloNewtonMeterToKipInch(double kiloNewtonMeters) => Torque.FromKilonewtonMeters(kiloNewtonMeters).KilopoundForceInches;

        /// <summary>
        /// Loads in kips and kip-inches are equal within a thousandth.
        /// </summary>
        public static bool IsEqual(double first, double second) => System.Math.Abs(first - second) < 0.001;
    }
}
