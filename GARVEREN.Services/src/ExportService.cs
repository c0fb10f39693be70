/*
 * Turns the members of an SDS2 job into spreadsheet model objects and writes them to a fixed xlsx
 * file through an IExcelExportService taken from the dependency container. ExportMemberDetails
 * drives the work: for each member that passes validation it adds nodes, then a material, then a
 * cross section, then a curve member that refers to those by name. One dictionary and one
 * GARVERENMemberInformation counter object are shared across those steps, so shared points,
 * materials and cross sections are emitted once and numbered in order. ExportDataWithBytes wraps
 * the export, reads the written file back into bytes and deletes it. The two
 * INotifyPropertyChanged classes at the end hold grade-matching choices as bindable properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DesignData.SDS2.Database;
using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure.Extensions;
using UnitsNet;
using UnitsNet.Units;
using DesignData.SDS2.Setup;
using DesignData.SDS2.i18n;
using GARVEREN.DataAccess.Contracts;
using Job = DesignData.SDS2.Database.Job;

namespace GARVEREN.Services
{
    /// <summary>
    /// Stateless between calls apart from the file on disk: every export builds fresh lists,
    /// dictionary and counters, but all exports share one relative file path, so two exports
    /// running at once would write over each other's file.
    /// </summary>
    public class ExportService
    {

        /// <summary>
        /// This method is used to export data, along with getting byte
        /// </summary>
        /// <param name="job"></param>
        /// <param name="versionMajor"></param>
        /// <param name="versionMinor"></param>
        /// <param name="versionBuild"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S3400:Methods should not return constants", Justification = "<Pending>")]
        public GARVERENExportDetails ExportDataWithBytes(Job job, int versionMajor, int versionMinor, int versionBuild, Dictionary<string,string> memberTypeMapping)
        {
            // The version numbers travel inside the details object so that CreateFileAndExportData
            // can pass them to the writer.
            GARVERENExportDetails garverenExportDetails = ExportData(job, memberTypeMapping, versionMajor, versionMinor, versionBuild);
            // Success ends up as the writer's result, or false if ExportData caught an exception.
            // Errors for single skipped members do not clear it, so a true result can still carry
            // messages in Errors.
            if (garverenExportDetails.Success == true)
            {
                // Bytes are read only on success; on failure any partly written file stays on disk
                // until the next export deletes it before writing.
                garverenExportDetails.ExportData = GetByteArray();
                DeleteFileIfExist();
            }
            return garverenExportDetails;
        }

        /// <summary>
        /// This method is used to export data
        /// </summary>
        /// <param name="job"></param>
        /// <param name="versionMajor"></param>
        /// <param name="versionMinor"></param>
        /// <param name="versionBuild"></param>
        /// <returns></returns>
        public GARVERENExportDetails ExportData(Job job, Dictionary<string, string> memberTypeMapping, int versionMajor = 2, int versionMinor = 3, int versionBuild = 0)
        {
            // Success starts as true and is set afterwards, either by the writer's result or by
            // the catch below.
            GARVERENExportDetails garverenExportDetails = new GARVERENExportDetails() { Success = true, Errors = new List<string>(), VersionMajor = versionMajor, VersionMinor = versionMinor, VersionBuild = versionBuild };
            try
            {
                // Errors for single members are caught inside ExportMemberDetails. Only failures
                // outside that loop reach the catch below, for example resolving the writer or
                // creating the file.
                ExportMemberDetails(job, garverenExportDetails, memberTypeMapping);
            }
            catch (Exception ex)
            {   
               // Only the exception message is kept, so the stack trace and the exception type are
               // lost.
               garverenExportDetails.Success = false;
               garverenExportDetails.Errors.Add(ex.Message);
            }
            return garverenExportDetails;
        }

        /// <summary>
        /// This method is used to export member details
        /// </summary>
        /// <param name="job"></param>
        /// <param name="garverenExportDetails"></param>
        public void ExportMemberDetails(Job job, GARVERENExportDetails garverenExportDetails, Dictionary<string, string> memberTypeMapping)
        {
            // These three locals are the shared state for the whole export. The list collects
            // every object to write. The dictionary maps node, material and cross-section keys to
            // their numbers. memberInformation holds the next number for each kind.
            List<IExcelModuleObject> excelModuleObjects = new List<IExcelModuleObject>();
            var excelModuleDictionary = new Dictionary<string, int>();
            // Counters start at 1, so the first node is N1, the first cross section CS1, and so
            // on.
            GARVERENMemberInformation memberInformation = new GARVERENMemberInformation() { NodeCount = 1, MaterialCount = 1, PointCount = 1, CrossSectionCount = 1 };
            // Capacity only presizes the list. Members rejected by either UtilMethods check are
            // dropped without any entry in Errors.
            MemberHandleList filteredMembers= new MemberHandleList(job.Members.Capacity);
            foreach (var memberHandle in job.Members)
            {
                var member= Member.Get(memberHandle);
                if(UtilMethods.ValidateMemberType(member) && UtilMethods.ValidateMainMaterialShape(member))
                {
                    filteredMembers.Add(memberHandle);
                }
            }

            foreach (var memberHandle in filteredMembers)
            {
                try
                {
                    // Member.Get is called again here, so the second loop works from handles only,
                    // not from objects kept by the first loop.
                    var member = Member.Get(memberHandle);
                    if (member.Shape != null)
                    {
                        var mat = GetMainMaterial(member);
                        if (mat != null)
                        {
                            // The order of these calls matters. AddCrossSection must run before
                            // AddCurvePointConnection, whose cross-section lookup falls back to
                            // number 0 ("CS0") when the key is missing. AddNodes must run first
                            // because it returns the node names the curve member uses.
                            List<string> nodes = AddNodes(excelModuleObjects, member, excelModuleDictionary, memberInformation);
                            //Seperate materials should be created for individual grades
                            AddMaterials(excelModuleObjects, member, excelModuleDictionary, memberInformation, mat);
                            AddCrossSection(excelModuleObjects, member, excelModuleDictionary, memberInformation, mat);
                            AddCurvePointConnection(excelModuleObjects, member, excelModuleDictionary, memberInformation, nodes, mat, memberTypeMapping);
                            
                        }
                        else
                        {
                            // The member is skipped, with its handle index in the message, when no
                            // material is marked IsMain.
                            garverenExportDetails.Errors.Add(string.Format(Resources.Error_NoMainMaterial, member.Handle.Index));
                        }
                    }
                    else
                    {
                        garverenExportDetails.Errors.Add(string.Format(Resources.Error_NoShape, member.Handle.Index));
                    }
                }
                catch (Exception ex)
                {
                    // A failure partway through one member is logged and the loop moves on.
                    // Objects already added for that member stay in the list; for example, its
                    // nodes and material remain when the memberTypeMapping lookup in
                    // AddCurvePointConnection throws.
                    garverenExportDetails.Errors.Add(ex.Message);
                }
            }
            // Runs even when every member failed, so an export with no members still produces a
            // file and takes Success from the writer.
            SaveExcelWithData(excelModuleObjects, garverenExportDetails);

        }

        /// <summary>
        /// Getting the byte array
        /// </summary>
        /// <returns></returns>
        private byte[] GetByteArray()
        {
            // Reads the same relative path that CreateFileAndExportData wrote, resolved against
            // the current working directory.
            return File.ReadAllBytes("some_garveren_file.xlsx");
        }

        /// <summary>
        /// creating file and saving data
        /// </summary>
        /// <param name="excelModuleObjects"></param>
        /// <param name="exportDetails"></param>
        private void SaveExcelWithData(List<IExcelModuleObject> excelModuleObjects, GARVERENExportDetails exportDetails)
        {
            //for creating and exporting excel module
            var excelModel = new ExcelModel(excelModuleObjects, new List<ExcelValidationResult>(), ExcelSystemOfUnits.Metric);
            // A new container scope is created for each save, and the writer comes from it. The
            // scope is not disposed here.
            var writer = SimpleInjector.Instance.CreateScope().GetService<IExcelExportService>();
            // Clears any file left by an earlier failed export. File.Create below would truncate
            // an existing file anyway.
            DeleteFileIfExist();
            CreateFileAndExportData(excelModel, writer, exportDetails);

        }

        /// <summary>
        /// Creating file
        /// </summary>
        /// <param name="excelModel"></param>
        /// <param name="writer"></param>
        /// <param name="exportDetails"></param>
        private void CreateFileAndExportData(ExcelModel excelModel, IExcelExportService writer, GARVERENExportDetails exportDetails)
        {            
            // The using block closes the stream after Export returns, so the file is complete
            // before GetByteArray reads it.
            using (var file = System.IO.File.Create("some_garveren_file.xlsx"))
            {
                // Exporting the Garveren File
                var excelExportResult = writer.Export(file, excelModel, new(exportDetails.VersionMajor, exportDetails.VersionMinor, exportDetails.VersionBuild));
                // This overwrites the Success value set in ExportData, so the writer's verdict is
                // final.
                exportDetails.Success = excelExportResult.IsSuccess;
                if (excelExportResult.IsSuccess == false)
                {
                    AddErrorsInLogs(exportDetails, excelExportResult);
                }
                // Writes the result object's ToString to standard output, next to the Errors list.
                Console.WriteLine(excelExportResult);
            }
        }

        /// <summary>
        /// Adding Errors in logs
        /// </summary>
        /// <param name="logDetails"></param>
        /// <param name="excelExportResult"></param>
        private void AddErrorsInLogs(GARVERENExportDetails logDetails, ExcelExportResult excelExportResult)
        {
            // Flattens the nested validation results into Errors. Each entry looks like "Property
            // : Name, Message : text".
            foreach (var validation in excelExportResult.ValidationResults)
            {
                //Adding all the validations into log
                if (validation.ValidationResults.Any())
                {
                    foreach (var validationMessage in validation.ValidationResults)
                    {
                        logDetails.Errors.Add("Property : " + validationMessage.Property + ", Message : " + validationMessage.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Deleting file if exists
        /// </summary>
        private void DeleteFileIfExist()
        {
            // Checking first means a missing file is not an error. Deleting a file held open
            // elsewhere would still throw.
            if (System.IO.File.Exists("some_garveren_file.xlsx"))
            {
                 System.IO.File.Delete("some_garveren_file.xlsx");
            }

        }

        /// <summary>
        /// Adding member in the memberInformation into List
        /// </summary>
        /// <param name="excelModuleObjects"></param>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <param name="nodes"></param>
        /// <param name="mat"></param>
        private void AddCurvePointConnection(List<IExcelModuleObject> excelModuleObjects, Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, List<string> nodes, Material mat, Dictionary<string, string> memberTypeMapping)
        {//According to the memberType add Curve Start line
            // Three or more node names only occur when AddNodes inserted a midpoint for a curved
            // beam. That gives a three-point arc; two nodes give a straight line.
            ExcelCurveGeometricalShape segmentType = nodes.Count > 2 ? ExcelCurveGeometricalShape.Arc3P : ExcelCurveGeometricalShape.Line;
            // The adjustment vector is (-1, 0, 0) mm for every member except beams, which use (0,
            // 0, 1) mm below. It is used together with LCSAdjustmentLCS set to VectorZ.
            var LCSAdjustmentX = new Length(-1, LengthUnit.Millimeter);
            var LCSAdjustmentY = new Length(0, LengthUnit.Millimeter);
            var LCSAdjustmentZ = new Length(0, LengthUnit.Millimeter);
            // If the member of (Beams type) divide the member to 0 - 0 - 1
            if (member is Beam)
            {
                LCSAdjustmentX = new Length(0, LengthUnit.Millimeter);
                LCSAdjustmentY = new Length(0, LengthUnit.Millimeter);
                LCSAdjustmentZ = new Length(1, LengthUnit.Millimeter);
            }

            // The member refers to nodes and its cross section by name, so those names must match
            // the objects added earlier in the same member pass.
            ExcelStructuralCurveMember excelStructuralCurveMember = new ExcelStructuralCurveMember()
            {
                Nodes = nodes.ToArray(),
                Name = $"{member.Piecemark} [{member.Number}]",
                CrossSection = GetCrossSectionName(member, excelModuleDictionary, memberInformation, mat),
                Segments = new ExcelCurveShape[] { new ExcelCurveShape(segmentType) },
                Type = memberTypeMapping[GetMemberType(member)],
                Color = mat.Color.ToString(),
                SystemLine = GetMaterialPosition(member.MemberType.Name),
                LCSAdjustmentRotation = GetRotation(member),
                LCSAdjustmentLCS = ExcelCurveLCSType.VectorZ,
                LCSAdjustmentX = LCSAdjustmentX,
                LCSAdjustmentY = LCSAdjustmentY,
                LCSAdjustmentZ = LCSAdjustmentZ,
                AnalysisEccentricityYBegin = new Length(0, LengthUnit.Millimeter),
                AnalysisEccentricityZBegin = new Length(0, LengthUnit.Millimeter),
                AnalysisEccentricityYEnd = new Length(0, LengthUnit.Millimeter),
                AnalysisEccentricityZEnd = new Length(0, LengthUnit.Millimeter),
                Behaviour = ExcelCurveBehaviour.Standard,
                Id = member.Guid.Value,
            };

            excelModuleObjects.Add(excelStructuralCurveMember);
            // PointCount counts emitted curve members. It starts at 1 and is raised once per
            // member added here.
            memberInformation.PointCount++;
        }

        /// <summary> Getting the Roation of member
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private Angle GetRotation(Member member)
        {
            double rotation = 0;
            if (member.MemberType.Name == MemberType.Column.ToString())
            {
                // Rotation is taken only when the member type name is Column or Beam, and it is
                // read as radians; other types get 0. The cast relies on the type name matching
                // the object's class.
                rotation = ((Column)member).Rotation;
            }
            else if (member.MemberType.Name == MemberType.Beam.ToString())
            {
                rotation = ((Beam)member).Rotation;
            }

            // Types other than Column or Beam get a zero angle.
            return new Angle(rotation, AngleUnit.Radian);
        }

        /// <summary> Gets the supported Profile size
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private string GetProfileType(Member member)
        {
            if (member.Shape != null)
            {
                // A shape that exists but has a null or empty SectionSize is still returned, and
                // becomes part of the cross-section key and profile.
                return member.Shape.SectionSize;
            }
            else
            {
                // ExportMemberDetails already skips members without a shape, so this path is
                // reached only if the shape disappears between those reads.
                throw new Exception(string.Format(Resources.Exception_NoShape,member.Handle.Index));
            }
        }

        /// <summary> Getting the position of curve line
        /// </summary>
        /// <param name="memberType"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
        private static ExcelCurveAlignment GetMaterialPosition(string memberType)
        {
            // The match is exact and case-sensitive, so "beam" gets Bottom while "Beam" gets Top.
            switch (memberType)
            {
                case "Beam":
                case "Joist":
                    return ExcelCurveAlignment.Top;
                default:
                    return ExcelCurveAlignment.Bottom;
            }
        }

        /// <summary> Getting crosssection type
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private ExcelCrossSectionType GetCrossSectionType(Member member)
        {
            // Every cross section is typed Manufactured, so this part of the cross-section key is
            // the same for all members.
            return ExcelCrossSectionType.Manufactured;
        }

        private string GetCurvePointName(GARVERENMemberInformation memberInformation)
        {
            // Uses the current counter value without raising it. With PointCount at 3 the result
            // is "B3".
            return $"B{memberInformation.PointCount}";
        }


        /// <summary>
        /// Getting the Member type
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private string GetMemberType(Member member)
        {
            // The result is both the lookup key in memberTypeMapping and the string that
            // GetRotation and GetMaterialPosition compare against.
            return member.MemberType.Name;
        }

        /// <summary>
        /// Adding nodes in the memberInformation into List
        /// </summary>
        /// <param name="excelModuleObjects"></param>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <returns></returns>
        private List<string> AddNodes(List<IExcelModuleObject> excelModuleObjects, Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation)
        {

            // The result holds node names in member-end order, with an optional midpoint at index
            // 1. Every name is either newly created or found in the shared dictionary.
            List<string> nodes = new List<string>();
            string nodeName = string.Empty;

            foreach (var memberEnd in member.Ends)
            {
                // Matching is by exact coordinates as formatted by GetNodeKey, so a member end
                // that touches an earlier member's end reuses that node. Ends that differ in any
                // digit become separate nodes.
                if (!CheckIfNodeExist(memberEnd, excelModuleDictionary))
                {
                    nodeName = GetNodeNameAndAddtoDict(memberEnd.Location, excelModuleDictionary, memberInformation);
                    var excelStructuralPointConnection = new ExcelStructuralPointConnection()
                    {
                        Name = nodeName,
                        X = new Length(memberEnd.Location.X, LengthUnit.Inch),
                        Y = new Length(memberEnd.Location.Y, LengthUnit.Inch),
                        Z = new Length(memberEnd.Location.Z, LengthUnit.Inch),
                    };
                    excelModuleObjects.Add(excelStructuralPointConnection);
                }
                else
                {
                    // This finds the number, because CheckIfNodeExist just confirmed the key is
                    // present.
                    nodeName = GetNodeName(memberEnd, excelModuleDictionary);
                }
                nodes.Add(nodeName);

            }
            //This Curve type member would not have 2 nodes hence associate CircularArc type to 3rd node.
            if (member is Beam beam)
            {
                // The midpoint is not checked against the dictionary first. If a node already sits
                // at exactly that location, Add throws ArgumentException and the member is logged
                // as an error after its end nodes were added.
                var (created, location) = UtilMethods.GetCurvedMemberDetails(beam);

                if (created)
                {
                    nodeName = GetNodeNameAndAddtoDict(location, excelModuleDictionary, memberInformation);
                    var excelStructuralPointConnection = new ExcelStructuralPointConnection()
                    {
                        Name = nodeName,
                        X = new Length(location.X, LengthUnit.Inch),
                        Y = new Length(location.Y, LengthUnit.Inch),
                        Z = new Length(location.Z, LengthUnit.Inch),

                    };
                    excelModuleObjects.Add(excelStructuralPointConnection);
                    // Inserting at 1 keeps the order start, mid, end that the three-point arc
                    // needs. For example, ends N1 and N2 plus a new midpoint N3 give ["N1", "N3",
                    // "N2"].
                    nodes.Insert(1, nodeName);
                }
            }

            return nodes;
        }

        /// <summary> Getting nodename and adding node to dictionary
        /// </summary>
        /// <param name="point"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <returns></returns>
        private string GetNodeNameAndAddtoDict(Point3D point, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation)
        {
            // The node gets the counter value before it is raised. With NodeCount 4 the key maps
            // to 4, the name is "N4", and the counter becomes 5.
            string key = GetNodeKey(point);
            excelModuleDictionary.Add(key, memberInformation.NodeCount);
            string nodeName = $"N{memberInformation.NodeCount}";
            memberInformation.NodeCount++;
            return nodeName;
        }


        /// <summary> Checking if node exist
        /// </summary>
        /// <param name="memberEndBrief"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1854:Prefer the 'IDictionary.TryGetValue(TKey, out TValue)' method", Justification = "<Pending>")]
        private bool CheckIfNodeExist(MemberEndBrief memberEndBrief, Dictionary<string, int> excelModuleDictionary)
        {
            // Uses the same key format as GetNodeNameAndAddtoDict, so both must change together.
            return excelModuleDictionary.ContainsKey(GetNodeKey(memberEndBrief.Location));
        }

        /// <summary> Getting nodename
        /// </summary>
        /// <param name="memberEndBrief"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <returns></returns>
        private string GetNodeName(MemberEndBrief memberEndBrief, Dictionary<string, int> excelModuleDictionary)
        {
            // A missing key would give "N0", because the default int is 0. Callers only reach this
            // after CheckIfNodeExist returned true.
            return $"N{excelModuleDictionary.GetValueOrDefault(GetNodeKey(memberEndBrief.Location))}";
        }

        /// <summary> Getting the node key
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private string GetNodeKey(Point3D point)
        {
            // Uses the default double-to-string formatting of the current culture. A point at
            // (1.5, 0, 12) becomes "1.5|0|12", or "1,5|0|12" under a comma-decimal culture.
            return $"{point.X}|{point.Y}|{point.Z}";
        }

        
        /// <summary> Adding the materials to the list
        /// </summary>
        /// <param name="excelModuleObjects"></param>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        private void AddMaterials(List<IExcelModuleObject> excelModuleObjects, Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material mainMaterial)
        {
            //Please note that in GARVEREN Materials names needs to be unique
            if (!CheckIfMaterialExist(member, excelModuleDictionary, mainMaterial))
            {
                // The material name is the grade name alone, while the deduplication key is
                // material type plus grade name.
                var excelStructuralMaterial = new ExcelStructuralMaterial()
                {
                    Name = GetMaterialNameAndAddToDict(member, excelModuleDictionary, memberInformation, mainMaterial),
                    Type = GetMaterialType(member),
                    Quality = GetQualityType(mainMaterial)
                };
                excelModuleObjects.Add(excelStructuralMaterial);
                // The dictionary value was taken from MaterialCount before this increment, but
                // material names do not use the number; only the count moves.
                memberInformation.MaterialCount++;
            }
        }

        /// <summary> Getting the main materials
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private Material GetMainMaterial(Member member)
        {
            // GetMaterial is enumerated until the first main material is found. Null means no
            // material is marked IsMain, and the caller logs that.
            return member.GetMaterial().FirstOrDefault(x => x.IsMain);
        }

        /// <summary> Mapping the grade with sds2 and garveren
        /// </summary>
        /// <param name="sds2_grade"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        private ExcelMaterialType SDS2GradeToExcelMaterialType(string sds2_grade)
        {
            // Each check compares the whole string to an enum name, ignoring case. For example,
            // "STEEL" gives Steel, and "Wood" matches none and gives Other.
            if (sds2_grade.Equals(ExcelMaterialType.Steel.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return ExcelMaterialType.Steel;
            }
            if (sds2_grade.Equals(ExcelMaterialType.Concrete.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return ExcelMaterialType.Concrete;
            }
            // Both the enum spelling and "Aluminum" map to Aluminium.
            if (sds2_grade.Equals(ExcelMaterialType.Aluminium.ToString(), StringComparison.OrdinalIgnoreCase) || sds2_grade.Equals("Aluminum", StringComparison.OrdinalIgnoreCase))
            {
                return ExcelMaterialType.Aluminium;
            }
            if (sds2_grade.Equals(ExcelMaterialType.Masonry.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return ExcelMaterialType.Masonry;
            }
            if (sds2_grade.Equals(ExcelMaterialType.Timber.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return ExcelMaterialType.Timber;
            }
            else
            {
                return ExcelMaterialType.Other;
            }
            
        }

        /// <summary> Getting the material type
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private ExcelMaterialType GetMaterialType(Member member)
        {
            // Only these four member classes read a grade type. Any other member class defaults to
            // Steel without reading a grade.
            return member switch
            {
                Beam beam => SDS2GradeToExcelMaterialType(beam.Grade.GradeType),
                Column column => SDS2GradeToExcelMaterialType(column.Grade.GradeType),
                HorizontalBrace horizontalBrace => SDS2GradeToExcelMaterialType(horizontalBrace.Grade.GradeType),
                VerticalBrace verticalBrace => SDS2GradeToExcelMaterialType(verticalBrace.Grade.GradeType),
                _ => ExcelMaterialType.Steel,
            };
        }

        /// <summary> Getting the qualitytype
        /// </summary>
        /// <param name="mat"></param>
        /// <returns></returns>
        private string GetQualityType(Material mat)
        {
            // The grade name doubles as the material name, the last part of the material key, and
            // the first part of the cross-section key.
            return mat.Grade.Name.ToString();
        }

        /// <summary> Getting material name and adding to dictionary
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <returns></returns>
        private string GetMaterialNameAndAddToDict(Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material mat)
        {
            // Material key and name come from the same grade, so a later member with the same type
            // and grade finds this entry in CheckIfMaterialExist.
            string key = GetMaterialKey(member, mat);
            excelModuleDictionary.Add(key, memberInformation.MaterialCount);
            return GetMaterialName(member, excelModuleDictionary, mat);
        }

        /// <summary> Checking if the material exist
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1854:Prefer the 'IDictionary.TryGetValue(TKey, out TValue)' method", Justification = "<Pending>")]
        private bool CheckIfMaterialExist(Member member, Dictionary<string, int> excelModuleDictionary, Material mat)
        {
            return excelModuleDictionary.ContainsKey(GetMaterialKey(member, mat));
        }

        /// <summary> Getting the materialname
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>")]
        private string GetMaterialName(Member member, Dictionary<string, int> excelModuleDictionary, Material mat)
        {
            // The name depends only on the material's grade. For a grade named "S355" the name is
            // "S355", whatever the member or dictionary.
            return GetQualityType(mat);
        }

        /// <summary> Getting the material key
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private string GetMaterialKey(Member member, Material mat)
        {
            // For a Column whose grade type resolves to Steel and whose main material grade is
            // "S355", the key is "Steel|S355".
            return $"{GetMaterialType(member)}|{GetQualityType(mat)}";
        }

        /// <summary> Adding the CrossSection to the list
        /// </summary>
        /// <param name="excelModuleObjects"></param>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        private void AddCrossSection(List<IExcelModuleObject> excelModuleObjects, Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material mainMaterial)
        {
            //Cross section is combination of the material and the shape 
            //Material can be same for multiple cross sections, but not vice versa
            if (!CheckIfCrossSectionExist(member, excelModuleDictionary, memberInformation, mainMaterial))
            {
                // The cross section gets the current CrossSectionCount as its number. The counter
                // is raised only after the object is added, so numbers run CS1, CS2, and so on in
                // first-seen order.
                var crossSectionName = GetCrossSectionNameAndtoDict(member, excelModuleDictionary, memberInformation, mainMaterial);
                var excelStructuralCrossSection = new ExcelStructuralCrossSection()
                {
                    Name = crossSectionName,
                    Material = GetMaterialName(member, excelModuleDictionary, mainMaterial),
                    CrossSectionType = GetCrossSectionType(member),
                    FormCode = 1,
                    Profile = GetProfileType(member),

                };
                excelModuleObjects.Add(excelStructuralCrossSection);
                memberInformation.CrossSectionCount++;
            }

        }

        /// <summary> Getting Crosssection name and adding to the dictionary
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <returns></returns>
        private string GetCrossSectionNameAndtoDict(Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material mat)
        {
            // With grade "S355" and section size "W12x26" the key is "S355|Manufactured|W12x26".
            // With CrossSectionCount 2 that key maps to 2 and the name is "CS2".
            string key = GetCrossSectionKey(member, excelModuleDictionary, memberInformation, mat);
            excelModuleDictionary.Add(key, memberInformation.CrossSectionCount);
            return $"CS{memberInformation.CrossSectionCount}";
        }

        /// <summary> Getting crosssection name
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <returns></returns>
        private string GetCrossSectionName(Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material mat)
        {
            // Finds the number stored by GetCrossSectionNameAndtoDict for the same key. If
            // AddCrossSection did not run first for this combination, the result is "CS0".
            return $"CS{excelModuleDictionary.GetValueOrDefault(GetCrossSectionKey(member, excelModuleDictionary, memberInformation, mat))}";
        }

        /// <summary> Checking if the crossection exist
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1854:Prefer the 'IDictionary.TryGetValue(TKey, out TValue)' method", Justification = "<Pending>")]
        private bool CheckIfCrossSectionExist(Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material mat)
        {
            // GetProfileType inside the key throws when the member has no shape, so this check
            // also requires a shape.
            return excelModuleDictionary.ContainsKey(GetCrossSectionKey(member, excelModuleDictionary, memberInformation, mat));
        }

        /// <summary> Getting the key for crosssection
        /// </summary>
        /// <param name="member"></param>
        /// <param name="excelModuleDictionary"></param>
        /// <param name="memberInformation"></param>
        /// <param name="material"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>")]
        private string GetCrossSectionKey(Member member, Dictionary<string, int> excelModuleDictionary, GARVERENMemberInformation memberInformation, Material material)
        {
            // The key combines grade name, cross-section type and section size. Members with equal
            // values in all three share one cross section.
            return $"{GetMaterialName(member, excelModuleDictionary, material)}|{GetCrossSectionType(member)}|{GetProfileType(member)}";
        }
    }

    /// <summary>
    /// Bindable model for one grade-matching row: a type, the list of SDS2 grade types, and the
    /// chosen pairs. Setters raise PropertyChanged only when the stored value changes.
    /// </summary>
    public class GradeMatchingModel: INotifyPropertyChanged
    {

        private string _type;
        public string Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged(nameof(Type));
                }
            }
        }

        /// <summary>
        /// Starts as an empty list, not null, so readers can enumerate it before any assignment.
        /// </summary>
        private List<string> _sds2GradesTypes = new List<string>();
        public List<string> SDS2GradesTypes
        {
            get { return _sds2GradesTypes; }
            set
            {
                // Blank and whitespace entries are removed from the caller's own list before it is
                // stored, so the caller sees them gone. A null value throws here before anything
                // is assigned.
                value.RemoveAll(string.IsNullOrWhiteSpace);
                // The lists are compared by reference, so assigning the same instance again raises
                // no event even after its contents changed.
                if (_sds2GradesTypes != value)
                {
                    _sds2GradesTypes = value;
                    RaisePropertyChanged(nameof(SDS2GradesTypes));
                }
            }
        }

        private List<Selection> _getSelections = new List<Selection>();
        public List<Selection> GetSelections
        {
            get { return _getSelections; }
            set
            {
                // Also a reference comparison; changing items inside the current list raises
                // nothing.
                if (_getSelections != value)
                {
                    _getSelections = value;
                    RaisePropertyChanged(nameof(GetSelections));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // The null check skips the call when nothing is subscribed. The handler is read twice,
            // once for the check and once for the call.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Pairs a GARVEREN value with an SDS2 value for grade matching. Each setter notifies only on
    /// change.
    /// </summary>
    public class Selection: INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the GARVEREN value of the pair; string comparison in the setter is by value.
        /// </summary>
        private string _garverenObject;
        public string GarverenObject
        {
            get { return _garverenObject; }
            set
            {
                if (_garverenObject != value)
                {
                    _garverenObject = value;
                    RaisePropertyChanged(nameof(GarverenObject));
                }
            }
        }

        /// <summary>
        /// Holds the SDS2 value of the pair. Assigning an equal string raises no event.
        /// </summary>
        private string _sds2Object;
        public string SDS2Object
        {
            get { return _sds2Object; }
            set
            {
                if (_sds2Object != value)
                {
                    _sds2Object = value;
                    RaisePropertyChanged(nameof(SDS2Object));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // Same pattern as in GradeMatchingModel: nothing is raised when there are no
            // subscribers.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
