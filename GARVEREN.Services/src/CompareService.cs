/*
 * Compares the members of a detailing job with the structural members read from a spreadsheet and
 * builds, for each member, a list of status rows covering nodes, end loads, connection and moment
 * types, member type, rotation, section size and material. GetComparisonResult drives the work. It
 * reads and filters the spreadsheet through ImportService, stores those parts in
 * GARVERENImportDetails, and builds node lists with GetCustomCurveMembers. It then matches each
 * valid job member to a spreadsheet member by Guid. The ids matched there are collected, and a
 * second pass over the spreadsheet members reports every unmatched one as ADDED. SetDeleteMember,
 * GetRotationDetailsAfterCompare, Point2PointDistance, ConvertToDouble and GetMainMaterial are
 * helpers called from that one flow.
 */
namespace GARVEREN.Services
{
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Results;
    using GARVEREN.Services;
    using GARVEREN.DataAccess.Models.Libraries;
    using GARVEREN.DataAccess.Models.StructuralElements;
    using DesignData.SDS2.Database;
    using DesignData.SDS2.Setup;
    using UnitsNet;
    using DesignData.SDS2.Model;
    using Job = DesignData.SDS2.Database.Job;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Keeps no per-comparison state in fields. Every call to GetComparisonResult builds its own
    /// result list and matched-id list, so one call's results never leak into the next, apart from
    /// what it writes to GARVERENImportDetails.
    /// </summary>
    public class CompareService
    {
        /// <summary>
        /// Created once in the constructor. It is read only in GetComparisonResult, to load the
        /// spreadsheet and split it into members, nodes, cross-sections, materials and internal
        /// forces.
        /// </summary>
        private readonly ImportService _importService;

        /// <summary>
        /// Takes no dependencies, so each CompareService owns a separate ImportService and can be
        /// created directly wherever a comparison is needed.
        /// </summary>
        public CompareService()
        {
            _importService = new ImportService();
        }

        /// <summary>
        /// This is the straight-line distance between the two points, in the units of the points.
        /// Example: (0,0,0) to (3,4,12) gives 13.
        /// </summary>
        public double Point2PointDistance(DesignData.SDS2.Primitives.Point3D point1, DesignData.SDS2.Primitives.Point3D point2)
        {
            var dX = point1.X - point2.X;
            var dY = point1.Y - point2.Y;
            var dZ = point1.Z - point2.Z;
            // Each axis difference is squared, so swapping point1 and point2 gives the same
            // result, and the distance is never negative. Every node check in GetComparisonResult
            // compares this value with a tolerance, so both points must be in the same units for
            // those checks to mean anything.
            var distance = Math.Sqrt((dX * dX) + (dY * dY) + (dZ * dZ));
            return distance;
        }

        /// <summary>
        /// A deleted member gets NODES set to DELETED and its material, type, rotation and section
        /// rows set to MODIFIED, so it carries the same row set as other members. The details
        /// passed in are changed in place and also returned.
        /// </summary>
        public ComparisonResultDetails SetDeleteMember(ComparisonResultDetails comparisonResultDetails, Member member)
        {
            // The five rows carry no Name or GARVERENId, because a deleted member has no
            // spreadsheet counterpart to point to. They are appended, so rows already in the list
            // stay. In GetComparisonResult the list is always empty at this point, so a deleted
            // member ends up with exactly these five rows.
            comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.NODES, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.DELETED });
            comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.MATERIAL, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.MODIFIED });
            comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.MEMBERTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.MODIFIED });
            comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.ROTATIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.MODIFIED });
            comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.SECTIONSIZE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.MODIFIED });
            // The overall status is set after the rows and the same object is handed back, so
            // callers may either use the return value or keep their own reference; both see the
            // same data.
            comparisonResultDetails.MemberStatus = STATUS.DELETED;
            return comparisonResultDetails;
        }

        /// <summary>
        /// Compares every valid detailing member with the spreadsheet members, then appends
        /// spreadsheet members left unmatched as ADDED. Loads are converted to kips and kip-in
        /// before the thresholds are applied, so the thresholds are in those units. A
        /// FormatException skips only the member being processed; any other exception ends the
        /// comparison.
        /// </summary>
        public List<ComparisonResultDetails> GetComparisonResult(int precisionValue, string garverenFilePath, Job job, Dictionary<string, string> profileMatching, Dictionary<string, string> memberTypeMatching, Dictionary<string, string> guidMapping, List<GradeMatchingModel> gradeMapping, double shearThreshold, double axialThreshold, double momentThreshold, string momentType, string connectionType)
        {
            // Rows are added in two passes: first one entry per job member that passes the type
            // filter, in job order, then one ADDED entry per unmatched spreadsheet member, in
            // spreadsheet order. Members whose processing throws FormatException are left out
            // entirely.
            var result = new List<ComparisonResultDetails>();
            // Holds the GARVEREN ids of spreadsheet members that matched a job member and agreed
            // on member type. The second loop reads it to decide which spreadsheet members are
            // ADDED.
            var compareIndex = new List<Guid>();
            // This call and the setup calls after it sit outside the per-member try block. Any
            // exception they raise, a FormatException included, ends the comparison before any
            // member is processed.
            var excelModel = _importService.ReadGARVERENFile(garverenFilePath);
            // Deconstructs five lists in a fixed order: curve members, point connections,
            // cross-sections, materials and internal 1D forces. Swapping positions in the tuple
            // would silently feed the wrong list to every step below.
            var (allGarverenExcelStructuralCurveMembers, allGarverenExcelStructuralPointConnections, garverenExcelStructuralCrossSections, garverenExcelStructuralMaterials, garverenExcelResultInternalForce1Ds) = _importService.GetFilteredExcelModuleObjects(excelModel);
            // The per-member material lookup later searches this filtered list, not the full
            // material list that is stored in GARVERENImportDetails just below. A material present
            // only in the full list is therefore not found for a member.
            List<ExcelStructuralMaterial> filteredGarverenExcelStructuralMaterials = _importService.GetFilteredExcelStructuralMaterislObjects(excelModel);
            // This stores the spreadsheet data in GARVERENImportDetails, which is shared state; each
            // comparison replaces what the previous one stored.
            GARVERENImportDetails.SetMembers(allGarverenExcelStructuralCurveMembers);
            GARVERENImportDetails.SetNodes(allGarverenExcelStructuralPointConnections);
            GARVERENImportDetails.SetCrossSections(garverenExcelStructuralCrossSections);
            GARVERENImportDetails.SetMaterials(garverenExcelStructuralMaterials);
            GARVERENImportDetails.SetForce1Ds(garverenExcelResultInternalForce1Ds);
            // Built once, before the loop and outside its try block. A node name that points to no
            // connection stops the whole comparison here, before any job member is compared.
            var customCurveMembers = GetCustomCurveMembers(allGarverenExcelStructuralCurveMembers, allGarverenExcelStructuralPointConnections);
            // Member.Get is called once in this filter and again inside the loop for each kept
            // item. Members that ValidateMemberType rejects produce no entry at all, not even a
            // DELETED one, so their Guids cannot protect a spreadsheet member from being reported
            // ADDED.
            foreach (var item in job.Members.Where(x => UtilMethods.ValidateMemberType(Member.Get(x))))
            {
                // The try wraps one member. Because result.Add is the last statement inside it, a
                // FormatException thrown anywhere while building the rows drops that member's
                // partial entry completely instead of adding it half-filled.
                try
                {
                    // A fresh row list per member, so statuses from one member never mix with the
                    // next.
                    ComparisonResultDetails comparisonResultDetails = new ComparisonResultDetails
                    {
                        MemberDetails = new List<SDS2MemberDetails>()
                    };
                    Member member = Member.Get(item);
                    comparisonResultDetails.PieceMark = member.Piecemark;
                    comparisonResultDetails.MemberNumber = member.Number;
                    // A member without a shape skips the whole comparison: it gets no rows, no
                    // MemberStatus and no SDS2MemberID. Its Guid is never put in compareIndex, so
                    // a spreadsheet member with that Guid is also reported as ADDED.
                    if (member.Shape != null)
                    {
                        // Throws NullReferenceException if the member has no main material. That
                        // failure is not caught.
                        string gradeName = GetMainMaterial(member).Grade.Name;
                        // The detailing section size string. It is compared later, exactly and
                        // case-sensitively, with the mapped spreadsheet profile.
                        var result1 = member.Shape.SectionSize;
                        // The display name from GetSDSmemberTypesDictNames, or the raw type name
                        // when the dictionary has no entry. This one value drives the type
                        // comparison, the swap-type lookup and the end ordering in
                        // OrganizeEndDataPerSDS2.
                        var mappedValue = UtilMethods.GetSDSmemberTypesDictNames().TryGetValue(member.MemberType.Name, out var value) ? value : member.MemberType.Name;
                        CurveMemberPointDetails matchedCurveMemberPointDetails = null;
                        // A spreadsheet member matches when its id, or the id that guidMapping
                        // gives for it, equals the detailing member's Guid string. Ids missing
                        // from guidMapping are compared as they stand.
                        matchedCurveMemberPointDetails = customCurveMembers.FirstOrDefault(x => member.Guid.ToString() == (guidMapping.TryGetValue(x.GARVERENId.ToString(), out var ic) ? ic : x.GARVERENId.ToString()));
                        comparisonResultDetails.MemberType = mappedValue;
                        // Set before the match test, so unmatched and type-mismatched members
                        // still report their handle index.
                        comparisonResultDetails.SDS2MemberID = member.Handle.Index;
                        // No match sends the member to the else branch at the bottom, where it is
                        // reported DELETED with no GARVERENId.
                        if (matchedCurveMemberPointDetails != null)
                        {
                            // A spreadsheet type with no entry in memberTypeMatching is compared
                            // under its own name.
                            string mapped = (memberTypeMatching.TryGetValue(matchedCurveMemberPointDetails.Type, out var mappedMemberType) ? mappedMemberType : matchedCurveMemberPointDetails.Type).Replace(" ", string.Empty).ToLower();
                            // Both sides are compared with spaces removed and in lower case, so
                            // "Vertical Brace" and "verticalbrace" count as the same type.
                            if (mapped != mappedValue.Replace(" ", string.Empty).ToLower())
                            {
                                // When the member type differs, the member is reported as deleted
                                // and its GARVEREN id is not added to compareIndex. The spreadsheet
                                // member is then reported as ADDED in the second loop.
                                comparisonResultDetails = SetDeleteMember(comparisonResultDetails, member);
                            }
                            else
                            {
                                // The ids recorded here decide which spreadsheet members the
                                // second loop skips. Every matched member must be added, or it
                                // will also be reported as ADDED.
                                compareIndex.Add(matchedCurveMemberPointDetails.GARVERENId);
                                // Only members that matched and agreed on type carry a GARVERENId
                                // on the result. Deleted members leave it at its default.
                                comparisonResultDetails.GARVERENId = matchedCurveMemberPointDetails.GARVERENId;
                                // Force rows are tied to the member by curve member name, not by
                                // id, so two spreadsheet members sharing a name would share their
                                // load rows. OrderBy is stable, so rows with equal Index keep
                                // their file order.
                                var loads = garverenExcelResultInternalForce1Ds.Where(x => x.Member == matchedCurveMemberPointDetails.CurveMemberName).OrderBy(x => x.Index);
                                // Loads and nodes are reordered here to match the end order of the
                                // detailing member; the shear lists below are taken from that order.
                                var tuple = UtilMethods.OrganizeEndDataPerSDS2(matchedCurveMemberPointDetails, loads, mappedValue);
                                // From here on, the nodes and loads are in the detailing member's
                                // end order. The start and end load sets and the node checks below
                                // all depend on this reassignment having happened first.
                                matchedCurveMemberPointDetails = tuple.curveMemberPointDetails;
                                loads = tuple.organizedExcelResultInternalForce1Ds;

                                // Load rows of index 1 form the start end. A member with only one
                                // row (Count of 1) gets empty start and end lists, so every load
                                // check below stays UNCHANGED for it.
                                var shearLoadsFrom = loads.Count() > 1 ? loads.Where(x => x.Index == 1).ToList() : new List<ExcelResultInternalForce1D>();
                                // The end set is the rows that share the highest index after
                                // ordering. With rows at indices 1, 2 and 3, shearLoadsTo holds
                                // the index-3 rows.
                                var shearLoadsTo = loads.Count() > 1 ? loads.Where(x => x.Index == loads.Last().Index).ToList() : new List<ExcelResultInternalForce1D>();

                                // More than two nodes marks a curved member. Only the middle node
                                // (Nodes[1]) is checked against the curve's lowest point, and no
                                // load rows are produced for curved members.
                                if (matchedCurveMemberPointDetails.Nodes.Count > 2)
                                {
                                    // The cast throws InvalidCastException for a non-Beam member
                                    // that has more than two nodes. That exception is not caught
                                    // here.
                                    var curvedMemberDetails = UtilMethods.GetCurvedMemberDetails((Beam)member);
                                    var isCurvedMemberPoint = curvedMemberDetails.isCurvedMemberPoint;
                                    var curvedMemberMinPoint = curvedMemberDetails.curvedMemberMinPoint;
                                    // precisionValue is an int, so the tolerance for the curve
                                    // point is a whole number in the same units as the node
                                    // coordinates (inches, as produced by ConvertToDouble).
                                    if (isCurvedMemberPoint && Point2PointDistance(curvedMemberMinPoint, matchedCurveMemberPointDetails.Nodes[1].Location) > precisionValue)
                                    {
                                        comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.NODES, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.MODIFIED });
                                    }
                                    else
                                    {
                                        comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.NODES, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                    }
                                }
                                else
                                {
                                    // The member type is lower-cased before the Contains check, so
                                    // entries in this list only match if they are lower case
                                    // themselves.
                                    var validSwapMemberTypes = UtilMethods.GetValidSwapMemberTypes();
                                    // The ends are swapped only for member types listed in
                                    // GetValidSwapMemberTypes. For other types Ends[0] is always
                                    // the start, whatever SwapEnds says.
                                    var startMemberEnd = validSwapMemberTypes.Contains(mappedValue.ToLower()) && member.SwapEnds ? member.Ends[1] : member.Ends[0];
                                    var endMemberEnd = validSwapMemberTypes.Contains(mappedValue.ToLower()) && member.SwapEnds ? member.Ends[0] : member.Ends[1];
                                    // The fixed tolerance of 0.0001 is in the node coordinate
                                    // units (inches). A straight member's node moved by more than
                                    // that on either end is reported as MODIFIED.
                                    if (Point2PointDistance(matchedCurveMemberPointDetails.Nodes[0].Location,startMemberEnd.Location) > 0.0001
                                        ||
                                        Point2PointDistance(matchedCurveMemberPointDetails.Nodes[1].Location,endMemberEnd.Location) > 0.0001
                                        )
                                    {
                                        comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.NODES, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.MODIFIED });
                                    }
                                    else
                                    {
                                        comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { SDS2Type = SDS2Type.NODES, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                    }

                                    // One scratch status is reused for every load row below. It is
                                    // reset to UNCHANGED after each row is added. Dropping a reset
                                    // would let a MODIFIED result from one row carry into the next
                                    // row.
                                    var shearStatus = STATUS.UNCHANGED;
                                    // Load rows are only produced when both end lists are
                                    // non-empty. Otherwise the member carries only the NODES row
                                    // before the type, rotation, section and material rows.
                                    if (shearLoadsFrom.Count() > 0 && shearLoadsTo.Count() > 0)
                                    {
                                        // The cases match on runtime type. A member of none of
                                        // these types adds no load or type rows, but still gets
                                        // the NODES row and the rows added after the switch.
                                        switch (member)
                                        {
                                            case Beam beam:
                                                // For beams, SwapEnds decides which detailing end is
                                                // "LEFT". The spreadsheet start loads are compared
                                                // against that end.
                                                var beamLeftSpecification = beam != null && beam.SwapEnds ? beam.Ends[1] : beam.Ends[0];
                                                var beamRightSpecification = beam != null && beam.SwapEnds ? beam.Ends[0] : beam.Ends[1];
                                                // The largest Vz, positive or negative, is taken,
                                                // and only a positive value above the threshold can
                                                // mark MODIFIED. A start with only negative shear
                                                // stays UNCHANGED.
                                                var leftShearLoad = UtilMethods.KiloNewtonsToKips(shearLoadsFrom.OrderByDescending(x => x.Vz!.Value.Kilonewtons).First().Vz!.Value.Kilonewtons);
                                                // With Vz rows of 10 and -30 kN, the 10 kN row is
                                                // chosen because sorting is by signed value. A large
                                                // negative shear therefore never reaches this test,
                                                // while moments below are compared by magnitude.
                                                if (Math.Abs(leftShearLoad) > shearThreshold && leftShearLoad > 0)
                                                {
                                                    // An end whose shear load is set to auto is always
                                                    // reported MODIFIED once the spreadsheet load passes
                                                    // the threshold, even if the numbers agree.
                                                    if (!UtilMethods.IsEqual(leftShearLoad, beamLeftSpecification.ShearLoad) || beamLeftSpecification.IsAutoShearLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                // Each row is named LEFT or RIGHT after the
                                                // detailing end it was compared with. For a beam
                                                // end, rows are appended in the order shear, moment,
                                                // moment type, connection type, tension,
                                                // compression.
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.SHEARLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // The row with the largest absolute My is taken,
                                                // with its sign kept. Example: rows of -50 and 30
                                                // kNm give -50 kNm before conversion to kip-in.
                                                var leftMomentLoad = UtilMethods.KiloNewtonMeterToKipInch(shearLoadsFrom.OrderByDescending(x => Math.Abs(x.My!.Value.KilonewtonMeters)).First().My!.Value.KilonewtonMeters);
                                                // Unlike shear, the moment passes the threshold test
                                                // in either sign. The signed value is then compared
                                                // with the stored MomentLoad. So a -50 kNm
                                                // spreadsheet moment against a stored positive value
                                                // of the same size is reported MODIFIED, unless
                                                // IsEqual treats the two as equal.
                                                if (Math.Abs(leftMomentLoad) > momentThreshold)
                                                {
                                                    if (!UtilMethods.IsEqual(leftMomentLoad, beamLeftSpecification.MomentLoad) || beamLeftSpecification.IsAutoMomentLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.MOMENTLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                // These two start at UNCHANGED and only change
                                                // inside the moment-changed branch below. Their rows
                                                // are added for every beam end either way.
                                                STATUS momentType1 = STATUS.UNCHANGED;
                                                STATUS connectionType1 = STATUS.UNCHANGED;
                                                // The moment and connection type rows are only
                                                // checked when the moment load at this end changed.
                                                // shearStatus here still holds the MOMENTLOAD
                                                // result.
                                                if (shearStatus == STATUS.MODIFIED)
                                                {
                                                    // momentType and connectionType are matched as
                                                    // exact, case-sensitive strings. Any other text
                                                    // leaves both type rows UNCHANGED.
                                                    if (momentType == "Bolted" && beamLeftSpecification.MomentSpecification.MomentType != MomentType.Bolted)
                                                    {
                                                        momentType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (momentType == "Welded" && beamLeftSpecification.MomentSpecification.MomentType != MomentType.Welded)
                                                    {
                                                        momentType1 = STATUS.MODIFIED;
                                                    }

                                                    // The exact runtime type must match. A subclass of
                                                    // the expected specification is still reported as
                                                    // MODIFIED.
                                                    if (connectionType == "Clip angle" && beamLeftSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(ClipAngleSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (connectionType == "Shear" && beamLeftSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(ShearTabSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (connectionType == "End plate" && beamLeftSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(EndPlateSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (connectionType == "Fully welded" && beamLeftSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(FullyWeldedSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                }
                                                // Both type rows are added unconditionally, so every
                                                // beam end has a MOMENTTYPE and a CONNECTIONTYPE row
                                                // whether or not the moment check ran.
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = momentType1 });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = connectionType1 });
                                                shearStatus = STATUS.UNCHANGED;
                                                // Tension is the largest positive N at the start
                                                // end. No positive rows leaves the TENSIONLOAD row
                                                // UNCHANGED.
                                                var rightTensionLoadRecord = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightTensionLoadRecord != null)
                                                {
                                                    var rightTensionLoad = UtilMethods.KiloNewtonsToKips(rightTensionLoadRecord.N!.Value.Kilonewtons);
                                                    // Only positive N rows reach this point, so the
                                                    // Math.Abs call makes no difference here. The test
                                                    // is simply whether the tension in kips exceeds
                                                    // axialThreshold.
                                                    if (Math.Abs(rightTensionLoad) > axialThreshold)
                                                    {
                                                        // Beam tension is compared after rounding both sides
                                                        // to one decimal. Example: 12.34 and 12.26 kips both
                                                        // round to 12.3 and count as equal.
                                                        if (!UtilMethods.IsEqual(Math.Round(rightTensionLoad, 1), Math.Round(beamLeftSpecification.TensionLoad, 1)))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // Compression is the most negative N. It is compared
                                                // by absolute value against the stored compression
                                                // load, which the code treats as a positive number,
                                                // and without rounding.
                                                var leftCompressionLoadRecord = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (leftCompressionLoadRecord != null)
                                                {
                                                    var leftCompressionLoad = UtilMethods.KiloNewtonsToKips(leftCompressionLoadRecord.N!.Value.Kilonewtons);
                                                    if (Math.Abs(leftCompressionLoad) > axialThreshold)
                                                    {
                                                        // The spreadsheet compression is negative. It is
                                                        // made positive before IsEqual, so -40 kN
                                                        // compression is compared as a positive kip value
                                                        // with CompressionLoad. A stored negative value
                                                        // would therefore never match.
                                                        if (!UtilMethods.IsEqual(Math.Abs(leftCompressionLoad), beamLeftSpecification.CompressionLoad))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // The right end uses the rows of the highest index,
                                                // compared against the detailing end that SwapEnds
                                                // makes "RIGHT".
                                                var rightShearLoad = UtilMethods.KiloNewtonsToKips(shearLoadsTo.OrderByDescending(x => x.Vz!.Value.Kilonewtons).First().Vz!.Value.Kilonewtons);
                                                if (Math.Abs(rightShearLoad) > shearThreshold && rightShearLoad > 0)
                                                {
                                                    if (!UtilMethods.IsEqual(rightShearLoad, beamRightSpecification.ShearLoad) || beamRightSpecification.IsAutoShearLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.SHEARLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // As at the left end, the row with the largest
                                                // absolute My supplies the value and its sign is
                                                // kept for the comparison.
                                                var rightMomentLoad = UtilMethods.KiloNewtonMeterToKipInch(shearLoadsTo.OrderByDescending(x => Math.Abs(x.My!.Value.KilonewtonMeters)).First().My!.Value.KilonewtonMeters);
                                                if (Math.Abs(rightMomentLoad) > momentThreshold)
                                                {
                                                    if (!UtilMethods.IsEqual(rightMomentLoad, beamRightSpecification.MomentLoad) || beamRightSpecification.IsAutoMomentLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.MOMENTLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                // Resetting both here is required. Without it, a
                                                // MODIFIED moment or connection type found at the
                                                // left end would be reported again for the right end
                                                // even when the right moment load is unchanged.
                                                momentType1 = STATUS.UNCHANGED;
                                                connectionType1 = STATUS.UNCHANGED;
                                                // shearStatus still holds the RIGHT MOMENTLOAD
                                                // result here, so the right-end type checks depend
                                                // only on the right-end moment.
                                                if (shearStatus == STATUS.MODIFIED)
                                                {
                                                    if (momentType == "Bolted" && beamRightSpecification.MomentSpecification.MomentType != MomentType.Bolted)
                                                    {
                                                        momentType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (momentType == "Welded" && beamRightSpecification.MomentSpecification.MomentType != MomentType.Welded)
                                                    {
                                                        momentType1 = STATUS.MODIFIED;
                                                    }

                                                    if (connectionType == "Clip angle" && beamRightSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(ClipAngleSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (connectionType == "Shear" && beamRightSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(ShearTabSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (connectionType == "End plate" && beamRightSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(EndPlateSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                    else if (connectionType == "Fully welded" && beamRightSpecification.ConnectionComponent.InputSpecification.GetType() != typeof(FullyWeldedSpecification))
                                                    {
                                                        connectionType1 = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = momentType1 });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = connectionType1 });
                                                shearStatus = STATUS.UNCHANGED;
                                                // Tension for the right end comes from the
                                                // highest-index rows and is compared with the end
                                                // that SwapEnds makes RIGHT, rounded to one decimal
                                                // on both sides as for the left end.
                                                var rightTensionLoadRecord1 = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightTensionLoadRecord1 != null)
                                                {
                                                    var rightTensionLoad = UtilMethods.KiloNewtonsToKips(rightTensionLoadRecord1.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightTensionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Round(rightTensionLoad, 1), Math.Round(beamRightSpecification.TensionLoad, 1)))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // The most negative N among the end rows is chosen.
                                                // For example, rows of -20 and -55 kN select -55 kN,
                                                // which is then made positive and compared unrounded
                                                // with the stored compression load.
                                                var rightCompressionLoadRecord = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightCompressionLoadRecord != null)
                                                {
                                                    var rightCompressionLoad = UtilMethods.KiloNewtonsToKips(rightCompressionLoadRecord.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightCompressionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Abs(rightCompressionLoad), beamRightSpecification.CompressionLoad))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                break;
                                            case Column column:
                                                // Columns always report their moment and connection
                                                // types as UNCHANGED. Their four rows are still
                                                // added so every member yields the same set of rows.
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                // Column rows follow their own order for each end:
                                                // tension, compression, moment, weak-axis moment,
                                                // shear. All LEFT rows come before all RIGHT rows,
                                                // after the four type rows added above.
                                                shearStatus = STATUS.UNCHANGED;
                                                var columnLeftTensionLoadRecord = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (columnLeftTensionLoadRecord != null)
                                                {
                                                    // For columns the spreadsheet value is rounded to
                                                    // one decimal before the threshold test. A value of
                                                    // 4.96 kips rounds to 5.0, which does not pass a
                                                    // threshold of 5.
                                                    var columnLeftTensionLoad = Math.Round(UtilMethods.KiloNewtonsToKips(columnLeftTensionLoadRecord.N!.Value.Kilonewtons), 1);
                                                    // Column tension uses column.Left and column.Right,
                                                    // not SwapEnds. Moment, weak-axis moment and shear
                                                    // use Ends[0] and Ends[1].
                                                    if (columnLeftTensionLoad > axialThreshold && !UtilMethods.IsEqual(columnLeftTensionLoad, Math.Round(column.Left.TensionLoad, 1)))
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var columnLeftCompressionLoadRecord = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (columnLeftCompressionLoadRecord != null)
                                                {
                                                    // Rounding happens before taking the absolute value.
                                                    // For example, -12.34 kips becomes -12.3 and then
                                                    // 12.3, which is compared with the stored
                                                    // compression rounded to one decimal.
                                                    var columnLeftCompressionLoad = Math.Abs(Math.Round(UtilMethods.KiloNewtonsToKips(columnLeftCompressionLoadRecord.N!.Value.Kilonewtons), 1));
                                                    // The value is already positive here, so the
                                                    // threshold is applied directly and no Math.Abs is
                                                    // needed.
                                                    if (columnLeftCompressionLoad > axialThreshold && !UtilMethods.IsEqual(columnLeftCompressionLoad, Math.Round(column.Left.CompressionLoad, 1)))
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // Both sides are rounded to one decimal before
                                                // IsEqual. A 120.04 kip-in spreadsheet moment and a
                                                // stored 119.96 both become 120.0 and count as
                                                // equal.
                                                var columnLeftMomentLoad = Math.Round(UtilMethods.KiloNewtonMeterToKipInch(shearLoadsFrom.OrderByDescending(x => Math.Abs(x.My!.Value.KilonewtonMeters)).First().My!.Value.KilonewtonMeters), 1);
                                                if (Math.Abs(columnLeftMomentLoad) > momentThreshold)
                                                {
                                                    // Ends[0] is used whatever SwapEnds says. An end
                                                    // whose moment load is set to auto is reported
                                                    // MODIFIED once the moment passes the threshold, as
                                                    // for beams.
                                                    if (!UtilMethods.IsEqual(columnLeftMomentLoad, Math.Round(column.Ends[0].MomentLoad, 1)) || column.Ends[0].IsAutoMomentLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.MOMENTLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // The weak-axis moment comes from Mz, the largest by
                                                // absolute value with its sign kept. Auto settings
                                                // are ignored here.
                                                var columnLeftWeakAxisMoment = Math.Round(UtilMethods.KiloNewtonMeterToKipInch(shearLoadsFrom.OrderByDescending(x => Math.Abs(x.Mz!.Value.KilonewtonMeters)).First().Mz!.Value.KilonewtonMeters), 1);
                                                if (Math.Abs(columnLeftWeakAxisMoment) > momentThreshold && !UtilMethods.IsEqual(columnLeftWeakAxisMoment, Math.Round(column.Ends[0].WeakAxisMoment, 1)))
                                                {
                                                    shearStatus = STATUS.MODIFIED;
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.WEAKAXISMOMENTLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // Column shear uses Vy rather than the Vz used for
                                                // beams. It is only compared when the end's
                                                // connection is exactly a SplicePlateSpecification.
                                                var columnLeftShearLoad = Math.Round(UtilMethods.KiloNewtonsToKips(shearLoadsFrom.OrderByDescending(x => x.Vy!.Value.Kilonewtons).First().Vy!.Value.Kilonewtons), 1);
                                                // Vy is chosen by signed value, so the row with the
                                                // largest positive Vy is used. A column end with any
                                                // other connection specification keeps its SHEARLOAD
                                                // row UNCHANGED, whatever the loads.
                                                if (columnLeftShearLoad > shearThreshold && column.Ends[0].ConnectionComponent.InputSpecification.GetType() == typeof(SplicePlateSpecification) && columnLeftShearLoad > 0)
                                                {
                                                    if (!UtilMethods.IsEqual(columnLeftShearLoad, Math.Round(column.Ends[0].ShearLoad, 1)) || column.Ends[0].IsAutoShearLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.SHEARLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var columnRightTensionLoadRecord = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (columnRightTensionLoadRecord != null)
                                                {
                                                    var columnRightTensionLoad = Math.Round(UtilMethods.KiloNewtonsToKips(columnRightTensionLoadRecord.N!.Value.Kilonewtons), 1);
                                                    // The right-end tension is compared with
                                                    // column.Right, while the right-end moment,
                                                    // weak-axis moment and shear further down use
                                                    // Ends[1].
                                                    if (columnRightTensionLoad > axialThreshold && !UtilMethods.IsEqual(columnRightTensionLoad, Math.Round(column.Right.TensionLoad, 1)))
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var columnRightCompressionLoadRecord = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (columnRightCompressionLoadRecord != null)
                                                {
                                                    var columnRightCompressionLoad = Math.Abs(Math.Round(UtilMethods.KiloNewtonsToKips(columnRightCompressionLoadRecord.N!.Value.Kilonewtons), 1));
                                                    if (columnRightCompressionLoad > axialThreshold && !UtilMethods.IsEqual(columnRightCompressionLoad, Math.Round(column.Right.CompressionLoad, 1)))
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // As on the left, the row with the largest absolute
                                                // My is chosen and rounded to one decimal after
                                                // conversion to kip-in. Auto moment settings force
                                                // MODIFIED once the threshold is passed.
                                                var columnRightMomentLoad = Math.Round(UtilMethods.KiloNewtonMeterToKipInch(shearLoadsTo.OrderByDescending(x => Math.Abs(x.My!.Value.KilonewtonMeters)).First().My!.Value.KilonewtonMeters), 1);
                                                if (Math.Abs(columnRightMomentLoad) > momentThreshold)
                                                {
                                                    if (!UtilMethods.IsEqual(columnRightMomentLoad, Math.Round(column.Ends[1].MomentLoad, 1)) || column.Ends[1].IsAutoMomentLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.MOMENTLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var columnRightWeakAxisMoment = Math.Round(UtilMethods.KiloNewtonMeterToKipInch(shearLoadsTo.OrderByDescending(x => Math.Abs(x.Mz!.Value.KilonewtonMeters)).First().Mz!.Value.KilonewtonMeters), 1);
                                                // Weak-axis moment at the right end: rounded on both
                                                // sides and compared with Ends[1], with no auto
                                                // check. A value at or below momentThreshold in
                                                // magnitude stays UNCHANGED.
                                                if (Math.Abs(columnRightWeakAxisMoment) > momentThreshold && !UtilMethods.IsEqual(columnRightWeakAxisMoment, Math.Round(column.Ends[1].WeakAxisMoment, 1)))
                                                {
                                                    shearStatus = STATUS.MODIFIED;
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.WEAKAXISMOMENTLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // Like the left end, this value is rounded to one
                                                // decimal before the comparison, as is the stored
                                                // value on the other side.
                                                var columnRightShearLoad = Math.Round(UtilMethods.KiloNewtonsToKips(shearLoadsTo.OrderByDescending(x => x.Vy!.Value.Kilonewtons).First().Vy!.Value.Kilonewtons), 1);
                                                if (columnRightShearLoad > shearThreshold && column.Ends[1].ConnectionComponent.InputSpecification.GetType() == typeof(SplicePlateSpecification) && columnRightShearLoad > 0)
                                                {
                                                    if (!UtilMethods.IsEqual(columnRightShearLoad, Math.Round(column.Ends[1].ShearLoad, 1)) || column.Ends[1].IsAutoShearLoad)
                                                    {
                                                        shearStatus = STATUS.MODIFIED;
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.SHEARLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                break;
                                            // Joists produce no load or type rows. Only the NODES
                                            // row and the rows added after the switch are
                                            // recorded.
                                            case Joist joist:
                                                break;
                                            case HorizontalBrace horizontalBrace:
                                                // For braces, SwapEnds decides which detailing end
                                                // is "LEFT". Only the axial tension and compression
                                                // rows are produced, and no shear or moment rows.
                                                var horizontalBraceLeftSpecification = horizontalBrace != null && horizontalBrace.SwapEnds ? horizontalBrace.Ends[1] : horizontalBrace.Ends[0];
                                                var horizontalBraceRightSpecification = horizontalBrace != null && horizontalBrace.SwapEnds ? horizontalBrace.Ends[0] : horizontalBrace.Ends[1];
                                                // Like columns, braces report all four type rows as
                                                // UNCHANGED, so the row set matches the other member
                                                // kinds.
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                shearStatus = STATUS.UNCHANGED;
                                                // For braces, tension is compared after rounding
                                                // both sides to one decimal, while compression below
                                                // is compared without rounding. The same spreadsheet
                                                // difference can therefore count as equal for
                                                // tension but not for compression.
                                                var rightTensionLoadRecord2 = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if(rightTensionLoadRecord2 != null)
                                                {
                                                    var rightTensionLoad = UtilMethods.KiloNewtonsToKips(rightTensionLoadRecord2.N!.Value.Kilonewtons);
                                                    if(Math.Abs(rightTensionLoad) > axialThreshold)
                                                    {
                                                        if(!UtilMethods.IsEqual(Math.Round(rightTensionLoad,1), Math.Round(horizontalBraceLeftSpecification.TensionLoad,1)))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus= STATUS.UNCHANGED;
                                                var leftCompressionLoadRecord2 = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if( leftCompressionLoadRecord2 != null)
                                                {
                                                    var leftCompressionLoad = UtilMethods.KiloNewtonsToKips(leftCompressionLoadRecord2.N!.Value.Kilonewtons);
                                                    if(Math.Abs(leftCompressionLoad) > axialThreshold)
                                                    {
                                                        if(!UtilMethods.IsEqual(Math.Abs(leftCompressionLoad), horizontalBraceLeftSpecification.CompressionLoad))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                // The right-end brace checks repeat the left-end
                                                // rules on shearLoadsTo against the end that
                                                // SwapEnds makes RIGHT.
                                                var rightTensionLoadRecord3 = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightTensionLoadRecord3 != null)
                                                {
                                                    var rightTensionLoad = UtilMethods.KiloNewtonsToKips(rightTensionLoadRecord3.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightTensionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Round(rightTensionLoad, 1), Math.Round(horizontalBraceRightSpecification.TensionLoad, 1)))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var rightCompressionLoadRecord3 = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightCompressionLoadRecord3 != null)
                                                {
                                                    var rightCompressionLoad = UtilMethods.KiloNewtonsToKips(rightCompressionLoadRecord3.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightCompressionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Abs(rightCompressionLoad), horizontalBraceRightSpecification.CompressionLoad))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                break;
                                            // Vertical braces follow exactly the same rules and
                                            // row order as horizontal braces: four UNCHANGED type
                                            // rows, then tension and compression for LEFT and then
                                            // for RIGHT.
                                            case VerticalBrace verticalBrace:
                                                var verticalBraceLeftSpecification = verticalBrace != null && verticalBrace.SwapEnds ? verticalBrace.Ends[1] : verticalBrace.Ends[0];
                                                var verticalBraceRightSpecification = verticalBrace != null && verticalBrace.SwapEnds ? verticalBrace.Ends[0] : verticalBrace.Ends[1];
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.MOMENTTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.CONNECTIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = STATUS.UNCHANGED });
                                                shearStatus = STATUS.UNCHANGED;
                                                var rightTensionLoadRecord5 = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightTensionLoadRecord5 != null)
                                                {
                                                    var rightTensionLoad = UtilMethods.KiloNewtonsToKips(rightTensionLoadRecord5.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightTensionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Round(rightTensionLoad, 1), Math.Round(verticalBraceLeftSpecification.TensionLoad, 1)))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var rightCompressionLoadRecord5 = shearLoadsFrom.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightCompressionLoadRecord5 != null)
                                                {
                                                    var rightCompressionLoad = UtilMethods.KiloNewtonsToKips(rightCompressionLoadRecord5.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightCompressionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Abs(rightCompressionLoad), verticalBraceLeftSpecification.CompressionLoad))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "LEFT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var rightTensionLoadRecord6 = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons > 0).OrderByDescending(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightTensionLoadRecord6 != null)
                                                {
                                                    var rightTensionLoad = UtilMethods.KiloNewtonsToKips(rightTensionLoadRecord6.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightTensionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Round(rightTensionLoad, 1), Math.Round(verticalBraceRightSpecification.TensionLoad, 1)))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.TENSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                shearStatus = STATUS.UNCHANGED;
                                                var rightCompressionLoadRecord6 = shearLoadsTo.Where(x => x.N!.Value.Kilonewtons < 0).OrderBy(x => x.N!.Value.Kilonewtons).FirstOrDefault();
                                                if (rightCompressionLoadRecord6 != null)
                                                {
                                                    var rightCompressionLoad = UtilMethods.KiloNewtonsToKips(rightCompressionLoadRecord6.N!.Value.Kilonewtons);
                                                    if (Math.Abs(rightCompressionLoad) > axialThreshold)
                                                    {
                                                        if (!UtilMethods.IsEqual(Math.Abs(rightCompressionLoad), verticalBraceRightSpecification.CompressionLoad))
                                                        {
                                                            shearStatus = STATUS.MODIFIED;
                                                        }
                                                    }
                                                }
                                                comparisonResultDetails.MemberDetails.Add(new SDS2MemberDetails { Name = "RIGHT", SDS2Type = SDS2Type.COMPRESSIONLOAD, PieceMark = member.Piecemark, MemberNumber = member.Number, Status = shearStatus });
                                                break;
                                        }
                                    }
                                }

                                // The MEMBERTYPE row carries the spreadsheet curve member name and
                                // id. The variable is then reused to build the section and
                                // material rows, each as a new object.
                                var memberTypeStatus = new SDS2MemberDetails { Name = matchedCurveMemberPointDetails.CurveMemberName, SDS2Type = SDS2Type.MEMBERTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, GARVERENId = matchedCurveMemberPointDetails.GARVERENId, Status = STATUS.UNCHANGED };
                                // This branch is only reached when the types matched, so the
                                // status here is always UNCHANGED.
                                memberTypeStatus.Status = mapped == mappedValue.Replace(" ", string.Empty).ToLower() ? STATUS.UNCHANGED : STATUS.MODIFIED;
                                comparisonResultDetails.MemberDetails.Add(memberTypeStatus);

                                // The rotation row is added right after the member type row, so
                                // every matched member lists member type, rotation, section size
                                // and material, in that order, after its node and load rows.
                                var rotationStatus = GetRotationDetailsAfterCompare(member, matchedCurveMemberPointDetails);
                                comparisonResultDetails.MemberDetails.Add(rotationStatus);

                                // Cross-sections are matched by name, and the first one with that
                                // name wins.
                                var excelCrossSection = garverenExcelStructuralCrossSections
                                   .FirstOrDefault(x => x.Name == matchedCurveMemberPointDetails.CrossSectionName);

                                // The material is found through the cross-section's Material name.
                                // If the cross-section was not found, the key is null and only a
                                // material with a null name would match.
                                var excelMaterial = filteredGarverenExcelStructuralMaterials
                                    .FirstOrDefault(x => x.Name == excelCrossSection?.Material);

                                // Throws NullReferenceException if the spreadsheet has no
                                // cross-section or material with the referenced name. That failure
                                // is not caught here and ends the comparison.
                                memberTypeStatus = new SDS2MemberDetails { Name = excelCrossSection.Name, SDS2Type = SDS2Type.SECTIONSIZE, PieceMark = member.Piecemark, MemberNumber = member.Number, GARVERENId = excelMaterial.Id, Status = STATUS.UNCHANGED };
                                // A profile with no entry in profileMatching is compared under its
                                // own name. The comparison with the detailing section size is
                                // exact and case-sensitive.
                                var garverenProfile = profileMatching.TryGetValue(excelCrossSection?.Profile, out var mappedValueProfile) ? mappedValueProfile : excelCrossSection?.Profile;
                                // result1 is the detailing section size read before matching, so
                                // the mapped profile name must be spelled exactly as the detailing
                                // section size for this row to be UNCHANGED.
                                memberTypeStatus.Status = garverenProfile == result1 ? STATUS.UNCHANGED : STATUS.MODIFIED;
                                comparisonResultDetails.MemberDetails.Add(memberTypeStatus);

                                // The MATERIAL row starts as UNCHANGED and only becomes MODIFIED
                                // when a grade mapping exists for the profile's material type.
                                memberTypeStatus = new SDS2MemberDetails { Name = excelMaterial.Name, SDS2Type = SDS2Type.MATERIAL, PieceMark = member.Piecemark, MemberNumber = member.Number, GARVERENId = excelMaterial.Id, Status = STATUS.UNCHANGED };
                                (string matType, SteelGradeList eSteelGradeList) = UtilMethods.GetProfileProperties(garverenProfile);
                                // Material stays UNCHANGED whenever the profile gives no material
                                // type or gradeMapping has no entry for it.
                                if (matType != null )
                                {
                                    // When gradeMapping holds several entries of the same type,
                                    // only the first is consulted.
                                    GradeMatchingModel gradeMatching = (gradeMapping.Where(x => x.Type == matType)).FirstOrDefault();
                                    if(gradeMatching != null)
                                    {
                                        // When no selection matches the spreadsheet quality the
                                        // grade name is null and the material is MODIFIED.
                                        var sd2GradeName = (gradeMatching.GetSelections.Where(x => x.GarverenObject == excelMaterial?.Quality)).FirstOrDefault()?.SDS2Object;
                                        // gradeName is the grade of the member's main material,
                                        // read before matching. Both names are compared exactly,
                                        // so a mapping that differs only in case is still reported
                                        // MODIFIED.
                                        memberTypeStatus.Status = sd2GradeName == gradeName ? STATUS.UNCHANGED : STATUS.MODIFIED;
                                    }
                                }
                                comparisonResultDetails.MemberDetails.Add(memberTypeStatus);
                                
                                // A member is marked MODIFIED when any of its rows is MODIFIED.
                                // Otherwise MemberStatus keeps its default value.
                                if (comparisonResultDetails.MemberDetails.Any(x => x.Status == STATUS.MODIFIED))
                                {
                                    comparisonResultDetails.MemberStatus = STATUS.MODIFIED;
                                }
                            }
                        }
                        else
                        {
                            // A member whose Guid matched nothing in the spreadsheet gets the five
                            // DELETED rows and no GARVERENId.
                            comparisonResultDetails = SetDeleteMember(comparisonResultDetails, member);
                        }
                    }
                    // Members with no shape are still added, with only their piece mark and number
                    // set.
                    result.Add(comparisonResultDetails);

                }
                catch (FormatException)
                {
                }
            }

            // This pass walks the full, unfiltered spreadsheet member list. It must run after the
            // first loop, because it relies on compareIndex being complete.
            foreach (var garverenExcelStructuralCurveMember in allGarverenExcelStructuralCurveMembers)
            {
                // Any spreadsheet member whose id was not matched is reported as ADDED, with every
                // detail row set to MODIFIED. The linear search here makes the loop O(n·m).
                if (!compareIndex.Any(y => y == garverenExcelStructuralCurveMember.Id))
                {
                    // An ADDED entry has no detailing counterpart, so PieceMark, MemberNumber and
                    // SDS2MemberID keep their default values.
                    var compareDetails = new ComparisonResultDetails { GARVERENId = garverenExcelStructuralCurveMember.Id };
                    compareDetails.MemberStatus = STATUS.ADDED;
                    // The spreadsheet type is mapped through memberTypeMatching in the same way as
                    // in the type comparison, so ADDED entries show the mapped name when there is
                    // one.
                    compareDetails.MemberType = memberTypeMatching.TryGetValue(garverenExcelStructuralCurveMember.Type.ToString(), out var mapedValueMemberType) ? mapedValueMemberType : garverenExcelStructuralCurveMember.Type.ToString();
                    // Sixteen rows are built: two NODES rows named after the start and end nodes,
                    // then material, member type, rotation and section, then five rows per end.
                    // Each end has AXIALLOAD in place of the separate TENSIONLOAD and
                    // COMPRESSIONLOAD rows that matched members get, and no WEAKAXISMOMENTLOAD
                    // row.
                    compareDetails.MemberDetails = new List<SDS2MemberDetails>
                    {
                        new SDS2MemberDetails {SDS2Type = SDS2Type.NODES,Name = garverenExcelStructuralCurveMember.NodeStartName, Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.NODES,Name = garverenExcelStructuralCurveMember.NodeEndName, Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.MATERIAL, Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.MEMBERTYPE, Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.ROTATIONTYPE, Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.SECTIONSIZE, Name = garverenExcelStructuralCurveMember.CrossSection, Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.SHEARLOAD,Name = "LEFT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.AXIALLOAD,Name = "LEFT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.MOMENTLOAD,Name = "LEFT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.MOMENTTYPE, Name = "LEFT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.CONNECTIONTYPE , Name = "LEFT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.SHEARLOAD, Name = "RIGHT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.AXIALLOAD,Name = "RIGHT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.MOMENTLOAD,Name = "RIGHT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.MOMENTTYPE , Name = "RIGHT", Status = STATUS.MODIFIED },
                        new SDS2MemberDetails {SDS2Type = SDS2Type.CONNECTIONTYPE , Name = "RIGHT", Status = STATUS.MODIFIED },
                    };
                    result.Add(compareDetails);
                }
            }
            // The caller receives matched, modified and deleted members first, followed by the
            // ADDED entries.
            return result;
        }

        /// <summary>
        /// Rotation is only checked for the member type names "Column" and "Beam". Both sides are
        /// compared in radians rounded to three places; any other type is reported UNCHANGED.
        /// </summary>
        private SDS2MemberDetails GetRotationDetailsAfterCompare(Member member, CurveMemberPointDetails matchedCurveMemberPointDetails)
        {
            // The row is named after the spreadsheet member and carries its id, so it points back
            // to the spreadsheet side even when the rotation agrees.
            var rotationStatus = new SDS2MemberDetails { Name = matchedCurveMemberPointDetails.CurveMemberName, SDS2Type = SDS2Type.ROTATIONTYPE, PieceMark = member.Piecemark, MemberNumber = member.Number, GARVERENId = matchedCurveMemberPointDetails.GARVERENId, Status = STATUS.UNCHANGED };
            // The raw MemberType.Name is tested here, not the mapped display name used elsewhere,
            // so a type whose raw name is not exactly "Column" or "Beam" is always UNCHANGED.
            if (member.MemberType.Name == "Column" || member.MemberType.Name == "Beam")
            {
                // The cast follows the type name, so a member named "Column" whose object is not a
                // Column throws InvalidCastException. Rounding to three places makes 0.12345 and
                // 0.12349 radians both 0.123, which counts as equal.
                if (member.MemberType.Name == "Column")
                    rotationStatus.Status = (Math.Round(matchedCurveMemberPointDetails.LCSRotation.Radians, 3) == Math.Round(((Column)member).Rotation, 3)) ? STATUS.UNCHANGED : STATUS.MODIFIED;
                else
                    rotationStatus.Status = (Math.Round(matchedCurveMemberPointDetails.LCSRotation.Radians, 3) == Math.Round(((Beam)member).Rotation, 3)) ? STATUS.UNCHANGED : STATUS.MODIFIED;
            }

            return rotationStatus;
        }

        /// <summary>
        /// Builds a node list for each spreadsheet member from its Nodes names. It throws
        /// NullReferenceException if a node name has no matching point connection.
        /// </summary>
        private List<CurveMemberPointDetails> GetCustomCurveMembers(List<ExcelStructuralCurveMember> garverenExcelStructuralCurveMembers, List<ExcelStructuralPointConnection> garverenExcelStructuralPointConnections)
        {
            // Produces one entry per spreadsheet member, in the same order. The Guid match in
            // GetComparisonResult therefore picks the earliest spreadsheet member when several
            // resolve to the same Guid.
            return garverenExcelStructuralCurveMembers.Select(garverenExcelStructuralCurveMember =>
            {

                // These start and end lookups are never used; the node order comes only from
                // Nodes.
                var garverenExcelStructuralPointConnectionStart = garverenExcelStructuralPointConnections.FirstOrDefault(x => x.Name == garverenExcelStructuralCurveMember.NodeStartName);
                var garverenExcelStructuralPointConnectionEnd = garverenExcelStructuralPointConnections.FirstOrDefault(x => x.Name == garverenExcelStructuralCurveMember.NodeEndName);
                // Nodes are kept in the order listed on the spreadsheet member. The
                // straight-member check reads Nodes[0] as the start and Nodes[1] as the end, and
                // curved members use Nodes[1] as the middle point.
                var nodes = new List<Node>();
                foreach (var node in garverenExcelStructuralCurveMember.Nodes)
                {
                    // Only the first connection with a given name is used, so later duplicates in
                    // the connection list are ignored.
                    var garverenExcelStructuralPointConnectionMid = garverenExcelStructuralPointConnections.FirstOrDefault(x => x.Name == node);
                    // All three coordinates pass through ConvertToDouble, so every spreadsheet
                    // node location is in inches before any distance is measured.
                    nodes.Add(new Node(garverenExcelStructuralPointConnectionMid.Id, garverenExcelStructuralPointConnectionMid.Name, new DesignData.SDS2.Primitives.Point3D(ConvertToDouble(garverenExcelStructuralPointConnectionMid.X), ConvertToDouble(garverenExcelStructuralPointConnectionMid.Y), ConvertToDouble(garverenExcelStructuralPointConnectionMid.Z))));
                }

                // Type is kept as the text form of the spreadsheet type, the same form that
                // memberTypeMatching is keyed on. LCSRotation is kept as an angle and read in
                // radians only when rotations are compared.
                return new CurveMemberPointDetails
                {
                    GARVERENId = garverenExcelStructuralCurveMember.Id,
                    CurveMemberName = garverenExcelStructuralCurveMember.Name,
                    Nodes = nodes,
                    Type = garverenExcelStructuralCurveMember.Type.ToString(),
                    LCSRotation = garverenExcelStructuralCurveMember.LCSAdjustmentRotation,
                    CrossSectionName = garverenExcelStructuralCurveMember.CrossSection
                };

            }).ToList();
        }

        /// <summary>
        /// Every spreadsheet node coordinate goes through this conversion, so the spreadsheet side
        /// of each distance test and tolerance is in inches.
        /// </summary>
        private double ConvertToDouble(Length? coord)
        {
            // Converts the length to inches using its feet-and-inches form. Example: 2 ft 3.5 in
            // gives 27.5. A null coordinate throws InvalidOperationException.
            return Convert.ToDouble(coord!.Value.FeetInches.Feet * 12 + coord!.Value.FeetInches.Inches);
        }

        /// <summary>
        /// Returns the first material flagged as main, or null when there is none.
        /// </summary>
        private Material? GetMainMaterial(Member member)
        {
            // When several materials are flagged as main, the first one in the order GetMaterial
            // returns is used.
            return member.GetMaterial().FirstOrDefault(x => x.IsMain);
        }
    }
}
