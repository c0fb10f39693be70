/*
 * Imports structural members from a GARVEREN spreadsheet into an SDS2 job. ReadGARVERENFile opens
 * the file and passes the stream to an IExcelImportService, which yields an ExcelModel whose
 * Objects are sorted by exact runtime type into curve members, point connections, cross sections,
 * materials and internal-force rows. ImportData creates every member from one file inside a single
 * transaction. ImportDataWithFilter applies a prepared comparison, reading its data through the
 * GARVERENImportDetails accessors and using one transaction per added or modified member. Both
 * paths queue members with more than two nodes for UpdateMembers, which sets their roll
 * afterwards. Caught exceptions and failed commits are written to a GARVERENLogDetails and
 * reported through the ProgressUpdated event.
 */
using DesignData.SDS2.Database;
using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using DesignData.SDS2.Setup;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Infrastructure.Extensions;
using DesignData.SDS2.i18n;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleInjector;
using UnitsNet;
using LengthFeet = UnitsNet.Length;
using Job = DesignData.SDS2.Database.Job;

namespace GARVEREN.Services
{
    /// <summary>
    /// The only instance state is the ProgressUpdated event. The file-based methods read a fresh
    /// ExcelModel on every call. ImportDataWithFilter instead takes its members, nodes, cross
    /// sections and force rows from the GARVERENImportDetails accessors, so those must already hold
    /// the data the comparison was built from.
    /// </summary>
    public class ImportService
    {
        /// <summary>
        /// Returns two lists for preview: the distinct member type names and the distinct
        /// cross-section profile names found in the file. For example, three curve members typed
        /// Beam, Beam and Column give a first list of Beam and Column. Each call reads the file
        /// again through ReadGARVERENFile.
        /// </summary>
        public (List<string>, List<string>) ParseFile(string filePath)
        {
            
            var excelModel = ReadGARVERENFile(filePath);
            // The GetType() == typeof(...) test matches only the exact runtime type, so objects of
            // a derived class are not picked up. Distinct compares the type names as strings, so
            // the comparison is case-sensitive.
            var foundMembers = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCurveMember))
                                                 .Cast<ExcelStructuralCurveMember>()
                                                 .Select(x => x.Type.ToString())
                                                 .Distinct().ToList();
            // Two cross sections that share a profile name add that name once. A null Profile is
            // kept as a single null entry, because Distinct treats null as an ordinary value.
            var foundProfiles = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCrossSection))
                                                 .Cast<ExcelStructuralCrossSection>()
                                                 .Select(x => x.Profile)
                                                 .Distinct().ToList();

            return (foundMembers, foundProfiles);
        }
        /// <summary>
        /// Returns every parsed object with no filtering. ToList builds a new list, so callers can
        /// add or remove entries without touching the model's own collection, but the objects
        /// themselves are shared with the model.
        /// </summary>
        public List<IExcelModuleObject> ParseInputFile(string filePath) 
        {
            var excelModel = ReadGARVERENFile(filePath);
            return excelModel.Objects.ToList();
        }
        /// <summary>
        /// Raised once per processed member by ImportDataWithFilter and UpdateMembers. The argument
        /// is a formatted message that holds a whole-number percentage.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressUpdated;
        /// <summary>
        /// The handlers run on the calling thread, in the middle of an import. A slow handler
        /// therefore slows the import down. The method is virtual so a derived class can change how
        /// the event is raised.
        /// </summary>
        protected virtual void OnProgressUpdated(ProgressEventArgs e)
        {
            // The null-conditional call reads the delegate only once. Because of that, a call with
            // no subscribers does nothing, and it does not throw if the last handler is removed at
            // the same moment.
            ProgressUpdated?.Invoke(this, e);
        }
        /// <summary>
        /// Imports every curve member in the file in one pass and does not compare against the job
        /// first. All members go into one transaction and one commit. Members with intermediate
        /// nodes then get their roll through UpdateMembers. Any exception outside the per-member
        /// loop, including a failure to read the file, is caught at the bottom and logged.
        /// </summary>
        public GARVERENLogDetails ImportData(string filePath, Job job)
        {
            // Success starts as true, and every later step can only set it to false. A caller can
            // therefore trust a true value only when no step in the method failed.
            GARVERENLogDetails logDetails = new GARVERENLogDetails();
            logDetails.Success = true;
            logDetails.Errors = new List<string>();
            try
            {
                var memberMarks = new Dictionary<string, string>();

                // The material file is fetched once here and reused for every profile lookup in
                // the loop below.
                var materialFile = MaterialFile.Get();
                var excelModel = ReadGARVERENFile(filePath);

                // Validation errors are copied into Errors, but they do not set Success to false
                // and they do not stop the import. A file with validation messages can still
                // produce members.
                if(excelModel.ValidationErrors.Any())
                {
                    AddErrorsInLogs(logDetails, excelModel);
                }    

                // Left as a lazy query, so it is evaluated once, when the foreach below walks it.
                var structuralCurveMembers = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCurveMember))
                                                 .Cast<ExcelStructuralCurveMember>();
                // ToDictionary throws ArgumentException if two point connections share a Name.
                // That exception is caught by the outer catch, so the whole import stops before
                // any transaction opens. Cross sections below follow the same rule.
                var structuralPointConnections = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralPointConnection))
                                                 .Cast<ExcelStructuralPointConnection>().ToDictionary(x=>x.Name, x=>x);
                var crossSections = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCrossSection))
                                                 .Cast<ExcelStructuralCrossSection>().ToDictionary(x=>x.Name, x=>x);

                // Collects each created member together with its full node list when the member
                // has more than two nodes. These entries are handled by UpdateMembers only after
                // this transaction has been committed and disposed.
                List<(Member Member, List<Point3D> Points)> toUpdate = new List<(Member Member, List<Point3D> Points)>();

                // The using block disposes the transaction when the block ends, whether the commit
                // succeeded or failed. Members created in the loop become part of the job only
                // through the commit further down.
                using (var action = new Transaction(job, new ImmediateLockHandler(), ignoreWarnings: false))
                {
                    foreach (var structuralCurveMember in structuralCurveMembers)
                    {
                        // This try covers one member at a time. If building a member throws, its
                        // message is logged, Success becomes false, and the loop carries on with
                        // the next member. The other members are still added and committed.
                        try
                        {
                            // GetValueOrDefault returns null when the member names a cross section
                            // that is not in the file. Reading Profile on the next line then
                            // throws, and the per-member catch records the error.
                            ExcelStructuralCrossSection currentcrossSection = crossSections.GetValueOrDefault(structuralCurveMember.CrossSection);
                            // The type name must match one of the case labels in CreateMember
                            // exactly. Any other name returns null, and setting Ends on the next
                            // lines throws, which the per-member catch records. The rotation is
                            // only applied when the member is a Beam or a Column.
                            var result = this.CreateMember(structuralCurveMember.Type!.ToString(), materialFile.Find(currentcrossSection.Profile), structuralCurveMember.LCSAdjustmentRotation.Radians);
                            var nodes = GetNodes(structuralPointConnections, structuralCurveMember);
                            // The first node becomes end 0 and the last node becomes end 1. For
                            // nodes A, B and C, the member runs from A to C, and B is used only
                            // through the toUpdate entry.
                            result.Ends[0].Location = nodes[0];
                            result.Ends[1].Location = nodes[^1];
                            // A member with only two nodes is straight and needs no roll. A member
                            // with three or more nodes is queued so that UpdateMembers can derive
                            // its curvature.
                            if (nodes.Count > 2)
                            {
                                toUpdate.Add((result, nodes));
                            }
                            // The member is added to the transaction only after every setter above
                            // has succeeded. A member that failed partway through is never added.
                            action.Add(result);
                        }
                        catch (Exception ex)
                        {
                            logDetails.Success = false;
                            logDetails.Errors.Add(ex.Message ?? "");
                            continue;
                        }
                    }



                    // A lock is required before committing. If it cannot be taken, nothing from
                    // this loop is committed, and the Error_JobCannotLock message is logged.
                    if (action.Lock())
                    { 
                        // The commit result is tested as a bool and then added to Errors as a
                        // string. This works because its type converts implicitly to both.
                        var commitResult = action.Commit(true);
                        if (!commitResult)
                        {
                            logDetails.Success = false;
                            logDetails.Errors.Add(commitResult);
                        }
                    }
                    else
                    {
                        logDetails.Success = false;
                        logDetails.Errors.Add(Resources.Error_JobCannotLock);
                    }
                }
                // This runs even when some members failed or the commit failed, because only an
                // exception skips it. Members in toUpdate whose commit did not go through are
                // still passed to UpdateMembers.
                UpdateMembers(job, logDetails, toUpdate);
            }
            catch (Exception ex)
            {
                logDetails.Success = false;
                logDetails.Errors.Add(ex.Message ?? "");
            }
            return logDetails;
        }
        /// <summary>
        /// Applies the comparison between the GARVEREN file and the open job. Added members are created,
        /// modified members are updated in place, and members listed in modifiedMembers are created
        /// anew. guidMapping is changed in place and returned, keyed by GARVEREN id with the new SDS2
        /// guid as value.
        /// </summary>
        public (GARVERENLogDetails logDetails,Dictionary<string, string> guidMapping) ImportDataWithFilter(Job job, List<ComparisonResultDetails> comparisonResultDetails,
                                            Dictionary<string, string> sds2GARVERENProfileMapping, List<GradeMatchingModel> gradeMapping, 
                                            List<ComparisonResultDetails> modifiedMembers, Job myopenJob, Dictionary<string, string> guidMapping,double shearThreshold ,double axialThreshold, double momentThreshold, string momentType, string connectionType)
        {
            // The same pattern as ImportData: the log starts as successful, and each failed
            // member, commit or exception below sets Success to false and appends its message.
            GARVERENLogDetails logDetails = new GARVERENLogDetails();
            logDetails.Success = true;
            logDetails.Errors = new List<string>();
            // This is the setup-level Job settings object, which is passed on for grade lookups.
            // It is not the database Job received as a parameter.
            var setupSettings = DesignData.SDS2.Setup.Job.Get();
            var deletedMembers = comparisonResultDetails.Where(x => x.MemberStatus == STATUS.DELETED).ToList();
            var addedMembers = comparisonResultDetails.Where(x => x.MemberStatus == STATUS.ADDED).ToList();
            // Modified entries that also appear in modifiedMembers are removed from the
            // update-in-place list. Except uses the element type's default equality and also drops
            // repeated entries.
            var modifiedMembersList = comparisonResultDetails.Where(x => x.MemberStatus == STATUS.MODIFIED).Except(modifiedMembers).ToList();
            if (modifiedMembers.Any())
            {

                // Members listed in modifiedMembers are rebuilt as new members through the add
                // path below, rather than edited in place. Their new guid is written into
                // guidMapping, just as for true additions.
                addedMembers.AddRange(modifiedMembers);
            }
            var materialFile = MaterialFile.Get();
            List<(Member Member, List<Point3D> Points)> toUpdate = new List<(Member Member, List<Point3D> Points)>();

            // counterMax is only used for the percentage. When the list is empty the loop never
            // runs, so the division below is never evaluated with zero.
            var counter = 1; var counterMax = addedMembers.Count;
            foreach (var addedMember in addedMembers)
            {
                // Integer percentage of the members processed so far. With three members,
                // successive reports show 33, 66 and 100.
                var progress = (counter * 100) / counterMax;
                OnProgressUpdated(new ProgressEventArgs(string.Format(Resources.Progress_MemberAdd, progress)));
                // Each added member gets its own transaction, which is disposed at the end of the
                // loop iteration. A failed commit affects only that member.
                using var action = new Transaction(job, new ImmediateLockHandler(), ignoreWarnings: false);
                // Finds the source member whose Id equals the GARVEREN id stored in the comparison
                // entry.
                var structuralCurveMember = GARVERENImportDetails.GetMembers().FirstOrDefault(x => x.Id == addedMember.GARVERENId);

                // The force rows belong to the member by Name and are sorted by Index. The result
                // is passed on as a lazy ordered sequence, so it is evaluated where AddNewMember
                // uses it.
                var loads = GARVERENImportDetails.GetForce1Ds().Where(x=>x.Member == structuralCurveMember.Name).OrderBy(x => x.Index);

                // Snapshot of the guids of all member types that pass validation, taken before the
                // commit. After the commit, the new member is found by comparing against this
                // list.
                var mySteeldmemberGuids = myopenJob.Members.Where(x => UtilMethods.ValidateMemberType(Member.Get(x))).Select(x => Member.Get(x).Guid.ToString()).ToList();

                // AddNewMember catches its own errors. When it fails or returns early, nothing is
                // added to the transaction, and the commit below has no new member to create.
                AddNewMember(addedMember, logDetails, materialFile, toUpdate, action, sds2GARVERENProfileMapping, gradeMapping, setupSettings, loads, shearThreshold, axialThreshold, momentThreshold, momentType, connectionType);
                // The result of Lock is not checked here. The commit below is attempted in every
                // case, and any failure shows up in its result.
                action.Lock();
                try
                {
                    // Commit(true) returns a result that tests false on failure. Its string form
                    // is what gets logged.
                    var result = action.Commit(true);
                    if (!result)
                    {
                        logDetails.Success = false;
                        logDetails.Errors.Add(result);
                    }
                    else
                    {
                        // If the commit created several members, only the first new guid is
                        // mapped. An existing mapping for the same GARVEREN id is overwritten.
                        var newSteelMemberGuid = myopenJob.Members.Where(x => UtilMethods.ValidateMemberType(Member.Get(x))).Select(x => Member.Get(x).Guid.ToString()).ToList().Except(mySteeldmemberGuids).ToList();

                        if (newSteelMemberGuid.Count > 0)
                        {
                            if (guidMapping.ContainsKey(addedMember.GARVERENId.ToString()))
                            {
                                guidMapping[addedMember.GARVERENId.ToString()] = newSteelMemberGuid.First();
                            }
                            else
                            {
                                guidMapping.Add(addedMember.GARVERENId.ToString(), newSteelMemberGuid.First());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logDetails.Success = false;
                    logDetails.Errors.Add(ex.Message);
                }

                // Advances for every entry, including ones that failed, so the progress percentage
                // always ends at 100.
                counter++;
            }

            // The counter is reset because this loop reports its own progress series under a
            // different message.
            counter = 1;counterMax = modifiedMembersList.Count;
            // The member types whose SwapEnds flag is taken into account when deciding which end
            // is the start, here and in the end choice below.
            var validMemberTypes = UtilMethods.GetValidSwapMemberTypes();

            foreach (var memberToUpdate in modifiedMembersList)
            {
                try
                {
                    // Entries with an SDS2MemberID of -1 or less are skipped. The counter advances
                    // only for the entries that are processed.
                    if (memberToUpdate.SDS2MemberID > -1)
                    {
                        TransactionFailure detailUpdateResult;
                        using (var action = new Transaction(job, new ImmediateLockHandler(), ignoreWarnings: false))
                        {

                            var progress = (counter * 100) / counterMax;
                            OnProgressUpdated(new ProgressEventArgs(string.Format(Resources.Progress_MemberUpdate, progress)));

                            // The job member is found by Index. Member.Get then loads the editable
                            // model object for that member.
                            Member member = Member.Get(job.Members.FirstOrDefault(x => x.Index == memberToUpdate.SDS2MemberID));
                            // The member must be added and locked before it is edited. All changes
                            // below are written through this same transaction.
                            action.Add(member);

                            action.Lock();

                            if (memberToUpdate.SDS2MemberID > -1)
                            {
                                var structuralCurveMember = GARVERENImportDetails.GetMembers().FirstOrDefault(x => x.Id == memberToUpdate.GARVERENId);

                                var loads = GARVERENImportDetails.GetForce1Ds().Where(x => x.Member == structuralCurveMember.Name).OrderBy(x => x.Index);

                                // Keeps only the job nodes named by this member.
                                // GetNodesUsingFilter then orders them by the member's own node
                                // list, so the order of this list does not matter.
                                var structuralPointConnections = GARVERENImportDetails.GetNodes().Where(x => structuralCurveMember.Nodes.ToList().Contains(x.Name)).ToList();

                                // SwapEnds is honoured only for member types from
                                // GetValidSwapMemberTypes; other types always map the GARVEREN start to
                                // end 0.
                                MemberEnd startJoint = validMemberTypes.Contains(memberToUpdate.MemberType) && member.SwapEnds ? member.Ends[1] : member.Ends[0];
                                MemberEnd endJoint = validMemberTypes.Contains(memberToUpdate.MemberType) && member.SwapEnds ? member.Ends[0] : member.Ends[1];
                                // The raw GARVEREN node coordinates, converted to inches and
                                // ordered as the member lists them.
                                List<Point3D> points = GetNodesUsingFilter(structuralPointConnections, structuralCurveMember);
                                // OrganizeEndDataPerSDS2 may reorder both the points and the loads
                                // for the given member type. Both local variables are replaced, so
                                // the later steps see the reorganised data.
                                var organizedResult = UtilMethods.OrganizeEndDataPerSDS2(points, loads, memberToUpdate.MemberType);
                                points = organizedResult.Item1;
                                loads = organizedResult.Item2;
                                // Geometry is moved only when a NODES detail is marked modified.
                                // Otherwise the existing end locations stay as they are, even if
                                // points were computed.
                                if (memberToUpdate.MemberDetails.Where(x=>x.SDS2Type == SDS2Type.NODES && x.Status == STATUS.MODIFIED).Any())
                                {
                                    startJoint.Location = points.FirstOrDefault();
                                    endJoint.Location = points.LastOrDefault();
                                    // As in ImportData, a member with intermediate points is
                                    // queued for roll calculation. This queue is only processed if
                                    // the whole run succeeds.
                                    if (points.Count > 2)
                                    {
                                        toUpdate.Add((member, points));
                                    }
                                }
                                // Loads are split by Index. Rows with Index 1 form the start end,
                                // and rows sharing the Index of the last row in the sequence form
                                // the end. For indexes 1, 1, 2, 3, 3, each end gets two rows. With
                                // only one row, no connection data is changed.
                                if (loads.Count() > 1)
                                {
                                    var startJointLoad = loads.Where(x => x.Index == 1).ToList();
                                    var endJointsLoad = loads.Where(x => x.Index == loads.Last().Index).ToList();
                                    UpdateConnectionsOnMember(member, startJointLoad, endJointsLoad, shearThreshold, axialThreshold, momentThreshold, momentType, connectionType, action,memberToUpdate);
                                }
                                // A SECTIONSIZE detail carries the name of the new cross section
                                // in its Name field.
                                var memberDetail = memberToUpdate.MemberDetails.FirstOrDefault(x => x.SDS2Type == SDS2Type.SECTIONSIZE && x.Status == STATUS.MODIFIED);
                                if (memberDetail != null)
                                {
                                    // The cross section is looked up by name in the imported data,
                                    // and its Profile is then mapped to an SDS2 section name
                                    // below.
                                    var crossSection = GARVERENImportDetails.GetCrossSection().FirstOrDefault(x => x.Name == memberDetail.Name);
                                    var profile = crossSection.Profile;
                                    var setp = profile;
                                    // Same mapping direction as for new members: GARVEREN profile name
                                    // to SDS2 section name.
                                    if (sds2GARVERENProfileMapping.Any() && sds2GARVERENProfileMapping.ContainsKey(setp))
                                    {
                                        setp = sds2GARVERENProfileMapping[profile];
                                    }
                                    // The with expression builds a copy of the shape record in
                                    // which only SectionSize is replaced, and assigns that copy
                                    // back to the member.
                                    member.Shape = member.Shape with { SectionSize = setp };
                                    var matType = crossSection.Material;
                                    // The grade is worked out again from the new section size and
                                    // the cross-section material. A grade error is logged in
                                    // Errors but does not set Success to false.
                                    member.Grade = UtilMethods.GetSteelGrade(member.Shape.SectionSize, matType, materialFile, setupSettings, gradeMapping, out string gradeError);
                                    if (!string.IsNullOrEmpty(gradeError))
                                    {
                                        logDetails.Errors.Add(gradeError);
                                    }
                                }
                                // This is checked after the section-size step. When both details
                                // are modified, the grade set here is the one that stays on the
                                // member.
                                var memberMaterialDetail = memberToUpdate.MemberDetails.FirstOrDefault(x => x.SDS2Type == SDS2Type.MATERIAL && x.Status == STATUS.MODIFIED);
                                if (memberMaterialDetail != null)
                                {
                                    var grade = memberMaterialDetail.Name;
                                    // The profile properties are read for the member's current
                                    // section size, which may have just been changed above.
                                    var profileTypeValidation = UtilMethods.GetProfileProperties(member.Shape.SectionSize);

                                    var matType = profileTypeValidation.matType;
                                    if (matType != null)
                                    {
                                        // The GARVEREN grade name is translated through the mapping for
                                        // the profile's material type. Without a matching type or
                                        // selection the name is passed on unchanged.
                                        var gradeMatchingModel = gradeMapping.Where(x => x.Type == matType).FirstOrDefault();
                                        if (gradeMatchingModel != null)
                                        {
                                            var selection = gradeMatchingModel.GetSelections.Where(x => x.GarverenObject == grade).FirstOrDefault();
                                            grade = selection?.SDS2Object ?? grade;
                                        }
                                    }
                                    if (grade != null)
                                    {
                                        // The translated grade name is resolved against the
                                        // current section size, using the same helper as the
                                        // section-size step.
                                        member.Grade = UtilMethods.GetSteelGrade(member.Shape.SectionSize, grade, materialFile, setupSettings, gradeMapping, out string gradeError);
                                        if (gradeError != string.Empty)
                                        {
                                            logDetails.Errors.Add(gradeError);
                                        }
                                    }

                                }
                                // Rotation is set only on beams and columns, matching
                                // CreateMember, where only those two types receive the GARVEREN
                                // rotation.
                                if (memberToUpdate.MemberType.ToString() == "Beam" || memberToUpdate.MemberType.ToString() == "Column")
                                {
                                    // The memberDetail variable is reused to look for a modified
                                    // ROTATIONTYPE detail. The new rotation comes from the
                                    // GARVEREN member and is given in radians.
                                    memberDetail = memberToUpdate.MemberDetails.FirstOrDefault(x => x.SDS2Type == SDS2Type.ROTATIONTYPE && x.Status == STATUS.MODIFIED);
                                    if (memberDetail != null)
                                    {
                                        if (memberToUpdate.MemberType.ToString() == "Beam")
                                        {
                                            ((Beam)member).Rotation = structuralCurveMember.LCSAdjustmentRotation.Radians;

                                        }
                                        else
                                        {
                                            ((Column)member).Rotation = structuralCurveMember.LCSAdjustmentRotation.Radians;

                                        }
                                    }
                                }
                            }
                            // The commit always runs, even when no detail led to a change. A
                            // failed commit is logged, and the remaining members are still
                            // processed.
                            detailUpdateResult = action.Commit(true);
                            if (!detailUpdateResult)
                            {
                                logDetails.Success = false;
                                logDetails.Errors.Add(detailUpdateResult);
                            }
                        }
                        counter++;
                    }
                }
                catch (Exception ex)
                {
                    logDetails.Success = false;
                    logDetails.Errors.Add(ex.Message ?? "");
                }
            }
            // Roll is updated only when every add and update above succeeded. Any single failure
            // leaves all queued multi-node members without a roll change, unlike ImportData, which
            // calls UpdateMembers unconditionally.
            if (logDetails.Success)
            {
                UpdateMembers(job, logDetails, toUpdate);
            }
            // guidMapping is the same dictionary that was passed in, now holding any entries added
            // or overwritten for new members.
            return (logDetails, guidMapping);
        }
        /// <summary>
        /// Rewrites end data on an existing member from the start and end force rows. It only does
        /// so for details marked MODIFIED with the name LEFT or RIGHT. Unlike
        /// AddConnectionsToMember, values are written without checking them against thresholds.
        /// Only the column weak-axis moments are compared with momentThreshold.
        /// </summary>
        private void UpdateConnectionsOnMember(Member member, List<ExcelResultInternalForce1D> leftLoads, List<ExcelResultInternalForce1D> rightLoads, double shearThreshold, double axialThreshold, double momentThreshold, string momentType, string connectionType,Transaction transaction, ComparisonResultDetails memberToUpdate)
        {
            // The member's connection components are used by position: index 0 and index 1 are
            // expected to be its two end connections.
            var memberConnectionComponents = member.GetComponents().OfType<DesignData.SDS2.Model.ConnectionComponent>().ToList();

            // Each connection component is added and locked in the member's transaction so that it
            // can be edited and committed together with the member.
            transaction.Add(memberConnectionComponents[0]);
            transaction.Lock();

            transaction.Add(memberConnectionComponents[1]);

            transaction.Lock();

            if (member is Beam beam)
            {
                // With SwapEnds, the GARVEREN LEFT end is the model's end 1, so loads land on the same
                // end the geometry used.
                var startJoint = beam.SwapEnds ? beam.Ends[1] : beam.Ends[0];
                var endJoint = beam.SwapEnds ? beam.Ends[0] : beam.Ends[1];
                // For beams, LEFT refers to the start end chosen above and RIGHT to the other end.
                if (memberToUpdate.MemberDetails.Where(x=>x.SDS2Type == SDS2Type.SHEARLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!=null)
                {
                    // The shear value is the row with the largest signed Vz, converted to kips.
                    // For Vz values of -30 and 10 kN, 10 is chosen. If there are no rows, First
                    // throws and the caller's catch logs the message.
                    var shearLeftLoad = UtilMethods.KiloNewtonsToKips(leftLoads.OrderByDescending(x => x.Vz.Value.Kilonewtons).First().Vz.Value.Kilonewtons); //kips
                    startJoint.IsAutoShearLoad = false;
                    startJoint.ShearLoad = shearLeftLoad;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.MOMENTLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!=null)
                {
                    // The moment value is the row with the largest absolute My, with its sign
                    // kept. For My values of -50 and 20 kN·m, -50 is converted to kip-inches.
                    var leftMomentY = UtilMethods.KiloNewtonMeterToKipInch(leftLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters); // Kips.inch
                    startJoint.IsAutoMomentLoad = false;
                    startJoint.MomentLoad = leftMomentY;
                }
                //connection type left
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.CONNECTIONTYPE && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!=null)
                {
                    // Sets the connection input specification of the start end. If connectionType
                    // matches none of the four labels, the existing specification is left
                    // unchanged.
                    switch (connectionType)
                    {
                        case "Clip angle":
                            startJoint.ConnectionComponent.InputSpecification = new ClipAngleSpecification();
                            break;
                        case "Shear":
                            startJoint.ConnectionComponent.InputSpecification = new ShearTabSpecification();
                            break;
                        case "End plate":
                            startJoint.ConnectionComponent.InputSpecification = new EndPlateSpecification();
                            break;
                        case "Fully welded":
                            startJoint.ConnectionComponent.InputSpecification = new FullyWeldedSpecification();
                            break;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.MOMENTTYPE && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!=null)
                {
                    //MomentType
                    switch(momentType)
                    {
                        case "Bolted":
                            startJoint.MomentSpecification.MomentType = MomentType.Bolted;
                            break;
                        case "Welded":
                            startJoint.MomentSpecification.MomentType = MomentType.Welded;
                            break;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!= null)
                {
                    // The tension value is the largest positive axial force N. If no row has a
                    // positive N, First throws and the caller's catch records the message.
                    var leftLoadTension = UtilMethods.KiloNewtonsToKips(leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    startJoint.TensionLoad = leftLoadTension;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!=null)
                {
                    // The compression value is the most negative N, stored as a positive
                    // magnitude. For N values of -120, -40 and 15 kN, -120 is chosen and stored as
                    // its absolute value in kips.
                    var leftLoadCompression = UtilMethods.KiloNewtonsToKips(leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    startJoint.CompressionLoad = System.Math.Abs(leftLoadCompression);
                }
                //right
                if(memberToUpdate.MemberDetails.Where(x=>x.SDS2Type == SDS2Type.SHEARLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault()!=null)
                {
                    // Same rule as the left end, using the end-row loads: the largest signed Vz,
                    // converted to kips.
                    var shearRightload = UtilMethods.KiloNewtonsToKips(rightLoads.OrderByDescending(x => x.Vz.Value.Kilonewtons).First().Vz.Value.Kilonewtons); //kips
                    endJoint.IsAutoShearLoad = false;
                    endJoint.ShearLoad = shearRightload;
                }
                if(memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.MOMENTLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault()!=null)
                {
                    // The right-end moment uses the same rule as the left: the largest absolute
                    // My, with its sign kept.
                    var rightMomentLoad = UtilMethods.KiloNewtonMeterToKipInch(rightLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters); // Kips.inch 
                    endJoint.IsAutoMomentLoad = false;
                    endJoint.MomentLoad = rightMomentLoad;
                }
                if(memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.CONNECTIONTYPE && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault()!=null)
                {
                    //connection type right
                    switch (connectionType)
                    {
                        case "Clip angle":
                            endJoint.ConnectionComponent.InputSpecification = new ClipAngleSpecification();
                            break;
                        case "Shear":
                            endJoint.ConnectionComponent.InputSpecification = new ShearTabSpecification();
                            break;
                        case "End plate":
                            endJoint.ConnectionComponent.InputSpecification = new EndPlateSpecification();
                            break;
                        case "Fully welded":
                            endJoint.ConnectionComponent.InputSpecification = new FullyWeldedSpecification();
                            break;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.MOMENTTYPE && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    //MomentType
                    switch (momentType)
                    {
                        case "Bolted":
                            endJoint.MomentSpecification.MomentType = MomentType.Bolted;
                            break;
                        case "Welded":
                            endJoint.MomentSpecification.MomentType = MomentType.Welded;
                            break;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    // The right-end tension is the largest positive N. With no positive row, First
                    // throws, as on the left.
                    var rightLoadTension = UtilMethods.KiloNewtonsToKips(rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    endJoint.TensionLoad = rightLoadTension;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightLoadCompression = UtilMethods.KiloNewtonsToKips(rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    endJoint.CompressionLoad = System.Math.Abs(rightLoadCompression);
                }
            }
            else if (member is Column column)
            {
                // Columns always use Ends[0] and Left for the start, without SwapEnds. All column
                // values are rounded to one decimal place in kips or kip-inches.
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault()!=null)
                {
                    // FirstOrDefault returns null when there is no positive N row, and the end is
                    // then left as it was.
                    var leftMaxTension = leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();

                    if (leftMaxTension is not null)
                    {
                        var leftLoad = System.Math.Round(UtilMethods.KiloNewtonsToKips(leftMaxTension.N.Value.Kilonewtons), 1);
                        column.Ends[0].IsAutoSpliceUpliftLoad = false;
                        column.Left.TensionLoad = leftLoad;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() !=null)
                {
                    var leftMaxCompression = leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();

                    if (leftMaxCompression is not null)
                    {
                        var leftLoad = System.Math.Round(UtilMethods.KiloNewtonsToKips(leftMaxCompression.N.Value.Kilonewtons), 1);
                        column.Left.CompressionLoad = System.Math.Abs(leftLoad);
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.MOMENTLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() !=null)
                {
                    // The strong-axis moment is taken from My, choosing the row with the largest
                    // absolute value.
                    var leftMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(leftLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters), 1);
                    column.Left.IsAutoMomentLoad = false;
                    column.Left.MomentLoad = leftMomentLoad;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.WEAKAXISMOMENTLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() !=null)
                {
                    // The weak-axis moment is taken from Mz and is written only when its rounded
                    // absolute value exceeds momentThreshold. For example, 12.4 against a
                    // threshold of 15 leaves the end unchanged.
                    var leftWeakAxisMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(leftLoads.OrderByDescending(x => System.Math.Abs(x.Mz.Value.KilonewtonMeters)).First().Mz.Value.KilonewtonMeters), 1);
                    if (System.Math.Abs(leftWeakAxisMomentLoad) > momentThreshold)
                    {
                        column.Ends[0].WeakAxisMoment = leftWeakAxisMomentLoad;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.SHEARLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() !=null)
                {
                    // Column shear is taken from Vy, not from the Vz used for beams, choosing the
                    // largest signed value.
                    var leftShearLoad = System.Math.Round(UtilMethods.KiloNewtonsToKips(leftLoads.OrderByDescending(x => x.Vy.Value.Kilonewtons).First().Vy.Value.Kilonewtons), 1);
                    column.Left.IsAutoShearLoad = false;
                    column.Left.ShearLoad = leftShearLoad;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightMaxTension = rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxTension is not null)
                    {
                        var rightLoadTension = System.Math.Round(UtilMethods.KiloNewtonsToKips(rightMaxTension.N.Value.Kilonewtons), 1);
                        column.Ends[1].IsAutoSpliceUpliftLoad = false;
                        column.Right.TensionLoad = rightLoadTension;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightMaxCompression = rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxCompression is not null)
                    {
                        var rightLoadCompression = System.Math.Round(UtilMethods.KiloNewtonsToKips(rightMaxCompression.N.Value.Kilonewtons), 1);
                        column.Right.CompressionLoad = System.Math.Abs(rightLoadCompression);
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.MOMENTLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() !=null)
                {
                    var rightMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(rightLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters), 1);
                    column.Right.IsAutoMomentLoad = false;
                    column.Right.MomentLoad = rightMomentLoad;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.WEAKAXISMOMENTLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightWeakAxisMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(rightLoads.OrderByDescending(x => System.Math.Abs(x.Mz.Value.KilonewtonMeters)).First().Mz.Value.KilonewtonMeters), 1);
                    if (System.Math.Abs(rightWeakAxisMomentLoad) > momentThreshold)
                    {
                        column.Ends[1].WeakAxisMoment = rightWeakAxisMomentLoad;
                    }
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.SHEARLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightShearLoad = System.Math.Round(UtilMethods.KiloNewtonsToKips(rightLoads.OrderByDescending(x => x.Vy.Value.Kilonewtons).First().Vy.Value.Kilonewtons), 1);
                    column.Right.IsAutoShearLoad = false;
                    column.Right.ShearLoad = rightShearLoad;
                }
            }
            else if (member is Joist)
            {
            }
            else if (member is HorizontalBrace horzBrace)
            {
                // Braces only receive axial loads. The start end follows SwapEnds in the same way
                // as for beams.
                var startJoint = horzBrace.SwapEnds ? horzBrace.Ends[1] : horzBrace.Ends[0];
                var endJoint = horzBrace.SwapEnds ? horzBrace.Ends[0] : horzBrace.Ends[1];
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() != null)
                {
                    var leftLoadTension = UtilMethods.KiloNewtonsToKips(leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    startJoint.TensionLoad = leftLoadTension;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() != null)
                {
                    var leftLoadCompression = UtilMethods.KiloNewtonsToKips(leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    startJoint.CompressionLoad = System.Math.Abs(leftLoadCompression);
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightLoadTension = UtilMethods.KiloNewtonsToKips(rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    endJoint.TensionLoad = rightLoadTension;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightLoadCompression = UtilMethods.KiloNewtonsToKips(rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    endJoint.CompressionLoad = System.Math.Abs(rightLoadCompression);
                }
            }
            else if (member is VerticalBrace vertBrace)
            {
                var startJoint = vertBrace.SwapEnds ? vertBrace.Ends[1] : vertBrace.Ends[0];
                var endJoint = vertBrace.SwapEnds ? vertBrace.Ends[0] : vertBrace.Ends[1];
                // The vertical-brace rules are the same as for horizontal braces: tension is the
                // largest positive N, and compression is the absolute value of the most negative
                // N.
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() != null)
                {
                    var leftLoadTension = UtilMethods.KiloNewtonsToKips(leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    startJoint.TensionLoad = leftLoadTension;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "LEFT").FirstOrDefault() != null)
                {
                    var leftLoadCompression = UtilMethods.KiloNewtonsToKips(leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    startJoint.CompressionLoad = System.Math.Abs(leftLoadCompression);
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.TENSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightLoadTension = UtilMethods.KiloNewtonsToKips(rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    endJoint.TensionLoad = rightLoadTension;
                }
                if (memberToUpdate.MemberDetails.Where(x => x.SDS2Type == SDS2Type.COMPRESSIONLOAD && x.Status == STATUS.MODIFIED && x.Name == "RIGHT").FirstOrDefault() != null)
                {
                    var rightLoadCompression = UtilMethods.KiloNewtonsToKips(rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).First().N.Value.Kilonewtons);
                    endJoint.CompressionLoad = System.Math.Abs(rightLoadCompression);
                }
            }
        }
        /// <summary>
        /// Sets the end loads and connection specifications of a newly created member from its
        /// start and end force rows. Values at or below their thresholds leave the end on automatic
        /// design. The defaults allow calls with no thresholds, so any non-zero load then counts.
        /// </summary>
        private void AddConnectionsToMember(Member member, List<ExcelResultInternalForce1D> leftLoads, List<ExcelResultInternalForce1D> rightLoads, double shearThreshold = 0, double axialThreshold = 0, double momentThreshold = 0, string momentType = "Bolted", string connectionType = "Shear")
        {
            // The member's connection components are used by position: index 0 for the start end
            // and index 1 for the far end.
            var memberConnectionComponents=member.GetComponents().OfType<DesignData.SDS2.Model.ConnectionComponent>().ToList();

            if (member is Beam beam)
            {
                // With no start rows, the start end falls back to automatic shear, automatic
                // moment and the AutoStandardSpecification connection.
                if(leftLoads.Count()>0)
                {
                    // The shear value is the largest signed Vz in kips, the same rule as when
                    // updating existing members.
                    var shearLeftLoad = UtilMethods.KiloNewtonsToKips(leftLoads.OrderByDescending(x => x.Vz.Value.Kilonewtons).First().Vz.Value.Kilonewtons); //kips

                    // Shear is entered by hand only when it is positive and above shearThreshold.
                    // For example, 3.2 kips against a threshold of 5 kips leaves automatic shear
                    // switched on.
                    if (shearLeftLoad > 0 && shearLeftLoad > shearThreshold)
                    {
                        beam.Ends[0].IsAutoShearLoad = false;
                        beam.Ends[0].ShearLoad = shearLeftLoad;
                    }
                    else
                    {
                        beam.Ends[0].IsAutoShearLoad = true;
                    }
                    var leftMomentY = UtilMethods.KiloNewtonMeterToKipInch(leftLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters); // Kips.inch

                    // The connectionType and momentType choices are applied only when the moment
                    // magnitude exceeds momentThreshold. Below it, the end gets automatic moment
                    // and the AutoStandardSpecification connection.
                    if (System.Math.Abs(leftMomentY) > momentThreshold)
                    {
                        beam.Ends[0].IsAutoMomentLoad = false;
                        beam.Ends[0].MomentLoad = leftMomentY;
                        switch (connectionType)
                        {
                            case "Clip angle":
                                memberConnectionComponents[0].InputSpecification = new ClipAngleSpecification();
                                break;
                            case "Shear":
                                memberConnectionComponents[0].InputSpecification = new ShearTabSpecification();
                                break;
                            case "End plate":
                                memberConnectionComponents[0].InputSpecification = new EndPlateSpecification();
                                break;
                            case "Fully welded":
                                memberConnectionComponents[0].InputSpecification = new FullyWeldedSpecification();
                                break;
                        }
                        //MomentType
                        switch (momentType)
                        {
                            case "Bolted":
                                beam.Ends[0].MomentSpecification.MomentType = MomentType.Bolted;
                                break;
                            case "Welded":
                                beam.Ends[0].MomentSpecification.MomentType = MomentType.Welded;
                                break;
                        }
                    }
                    else
                    {
                        beam.Ends[0].IsAutoMomentLoad = true;
                        memberConnectionComponents[0].InputSpecification = new AutoStandardSpecification();
                    }

                    // The largest positive N is written only when it exceeds axialThreshold.
                    // Otherwise the beam's tension is left unchanged, with no automatic flag set.
                    var leftTension = leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (leftTension is not null)
                    {
                        var leftLoadTension = UtilMethods.KiloNewtonsToKips(leftTension.N.Value.Kilonewtons);

                        if (System.Math.Abs(leftLoadTension) > axialThreshold)
                        {
                            beam.Left.TensionLoad = leftLoadTension;
                        }
                    }

                    // The most negative N is compared by magnitude with axialThreshold and stored
                    // as a positive value.
                    var leftCompression = leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (leftCompression is not null)
                    {
                        var leftLoadCompression = UtilMethods.KiloNewtonsToKips(leftCompression.N.Value.Kilonewtons);

                        if (System.Math.Abs(leftLoadCompression) > axialThreshold)
                        {
                            beam.Left.CompressionLoad = System.Math.Abs(leftLoadCompression);
                        }
                    }
                }
                else
                {
                    beam.Left.IsAutoShearLoad = true;
                    beam.Ends[0].IsAutoMomentLoad = true;
                    memberConnectionComponents[0].InputSpecification = new AutoStandardSpecification();
                }
                // The right end follows the same rules, using the end rows and connection
                // component 1.
                if(rightLoads.Count()>0)
                {
                    var shearRightload = UtilMethods.KiloNewtonsToKips(rightLoads.OrderByDescending(x => x.Vz.Value.Kilonewtons).First().Vz.Value.Kilonewtons); //kips
                    if (shearRightload > 0 && shearRightload > shearThreshold)
                    {
                        beam.Ends[1].IsAutoShearLoad = false;
                        beam.Ends[1].ShearLoad = shearRightload;
                    }
                    else
                    {
                        beam.Right.IsAutoShearLoad = true;
                    }

                    var rightMomentLoad = UtilMethods.KiloNewtonMeterToKipInch(rightLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters); // Kips.inch 
                    if (System.Math.Abs(rightMomentLoad) > momentThreshold)
                    {
                        beam.Ends[1].IsAutoMomentLoad = false;
                        beam.Ends[1].MomentLoad = rightMomentLoad;
                        switch (connectionType)
                        {
                            case "Clip angle":
                                memberConnectionComponents[1].InputSpecification = new ClipAngleSpecification();
                                break;
                            case "Shear":
                                memberConnectionComponents[1].InputSpecification = new ShearTabSpecification();
                                break;
                            case "End plate":
                                memberConnectionComponents[1].InputSpecification = new EndPlateSpecification();
                                break;
                            case "Fully welded":
                                memberConnectionComponents[1].InputSpecification = new FullyWeldedSpecification();
                                break;
                        }
                        //MomentType
                        switch (momentType)
                        {
                            case "Bolted":
                                beam.Ends[1].MomentSpecification.MomentType = MomentType.Bolted;
                                break;
                            case "Welded":
                                beam.Ends[1].MomentSpecification.MomentType = MomentType.Welded;
                                break;
                        }
                    }
                    else
                    {
                        beam.Ends[1].IsAutoMomentLoad = true;
                        memberConnectionComponents[1].InputSpecification = new AutoStandardSpecification();
                    }

                    var rightTension = rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightTension is not null)
                    {
                        var rightLoadTension = UtilMethods.KiloNewtonsToKips(rightTension.N.Value.Kilonewtons);

                        if (System.Math.Abs(rightLoadTension) > axialThreshold)
                        {
                            beam.Right.TensionLoad = rightLoadTension;
                        }
                    }

                    var rightLoad = rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightLoad is not null)
                    {
                        var rightLoadCompression = UtilMethods.KiloNewtonsToKips(rightLoad.N.Value.Kilonewtons);

                        if (System.Math.Abs(rightLoadCompression) > axialThreshold)
                        {
                            beam.Right.CompressionLoad = System.Math.Abs(rightLoadCompression);
                        }
                    }
                }
                else
                {
                    beam.Right.IsAutoShearLoad = true;
                    beam.Ends[1].IsAutoMomentLoad = true;
                    memberConnectionComponents[1].InputSpecification = new AutoStandardSpecification();
                }
            }
            else if (member is Column column)
            {
                // For columns, each value is rounded to one decimal place before it is compared
                // with its threshold. A tension of 4.96 kips becomes 5.0, and with a threshold of
                // 5 it is not above it, so automatic splice uplift stays switched on.
                if(leftLoads.Count()>0)
                {
                    var leftMaxTension = leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();

                    if (leftMaxTension is not null)
                    {
                        var leftLoad = System.Math.Round(UtilMethods.KiloNewtonsToKips(leftMaxTension.N.Value.Kilonewtons), 1);

                        if (leftLoad > axialThreshold)
                        {
                            column.Ends[0].IsAutoSpliceUpliftLoad = false;
                            column.Left.TensionLoad = leftLoad;
                        }
                        else
                        {
                            column.Ends[0].IsAutoSpliceUpliftLoad = true;
                        }
                    }
                    else
                    {
                        column.Ends[0].IsAutoSpliceUpliftLoad = true;
                    }

                    var leftMaxCompression = leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();

                    if (leftMaxCompression is not null)
                    {
                        var leftLoad = System.Math.Round(UtilMethods.KiloNewtonsToKips(leftMaxCompression.N.Value.Kilonewtons), 1);
                        if (System.Math.Abs(leftLoad) > axialThreshold)
                        {
                            column.Left.CompressionLoad = System.Math.Abs(leftLoad);
                        }
                    }

                    // The strong-axis moment is the largest absolute My, set by hand above
                    // momentThreshold and left automatic otherwise.
                    var leftMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(leftLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters), 1);

                    if (System.Math.Abs(leftMomentLoad) > momentThreshold)
                    {
                        column.Left.IsAutoMomentLoad = false;
                        column.Left.MomentLoad = leftMomentLoad;
                    }
                    else
                    {
                        column.Left.IsAutoMomentLoad = true;
                    }

                    // The weak-axis moment from Mz is written only above momentThreshold.
                    // Otherwise it is left as it is.
                    var leftWeakAxisMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(leftLoads.OrderByDescending(x => System.Math.Abs(x.Mz.Value.KilonewtonMeters)).First().Mz.Value.KilonewtonMeters), 1);

                    if (System.Math.Abs(leftWeakAxisMomentLoad) > momentThreshold)
                    {
                        column.Ends[0].WeakAxisMoment= leftWeakAxisMomentLoad;
                    }
                }
                if(rightLoads.Count()>0)
                {
                    var rightMaxTension = rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxTension is not null)
                    {
                        var rightLoadTension = System.Math.Round(UtilMethods.KiloNewtonsToKips(rightMaxTension.N.Value.Kilonewtons), 1);

                        if (rightLoadTension > axialThreshold)
                        {
                            column.Ends[1].IsAutoSpliceUpliftLoad = false;
                            column.Right.TensionLoad = rightLoadTension;
                        }
                        else
                        {
                            column.Ends[1].IsAutoSpliceUpliftLoad = true;
                        }
                    }
                    else
                    {
                        column.Ends[1].IsAutoSpliceUpliftLoad = true;
                    }

                    var rightMaxCompression = rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxCompression is not null)
                    {
                        var rightLoadCompression = System.Math.Round(UtilMethods.KiloNewtonsToKips(rightMaxCompression.N.Value.Kilonewtons), 1);
                        if (System.Math.Abs(rightLoadCompression) > axialThreshold)
                        {
                            column.Right.CompressionLoad = System.Math.Abs(rightLoadCompression);
                        }
                    }

                    var rightMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(rightLoads.OrderByDescending(x => System.Math.Abs(x.My.Value.KilonewtonMeters)).First().My.Value.KilonewtonMeters), 1);

                    if (System.Math.Abs(rightMomentLoad) > momentThreshold)
                    {
                        column.Right.IsAutoMomentLoad = false;
                        column.Right.MomentLoad = rightMomentLoad;
                    }
                    else
                    {
                        column.Right.IsAutoMomentLoad = true;
                    }

                    var rightWeakAxisMomentLoad = System.Math.Round(UtilMethods.KiloNewtonMeterToKipInch(rightLoads.OrderByDescending(x => System.Math.Abs(x.Mz.Value.KilonewtonMeters)).First().Mz.Value.KilonewtonMeters), 1);

                    if (System.Math.Abs(rightWeakAxisMomentLoad) > momentThreshold)
                    {
                        column.Ends[1].WeakAxisMoment = rightWeakAxisMomentLoad;
                    }
                }
                // Whatever loads were set above, both column connections are reset to
                // AutoStandardSpecification, and member and material setbacks are set back to
                // automatic.
                memberConnectionComponents[0].InputSpecification = new AutoStandardSpecification();
                memberConnectionComponents[1].InputSpecification = new AutoStandardSpecification();
                column.Ends[0].IsAutoMemberSetback = true;
                column.Ends[1].IsAutoMemberSetback = true;
                column.Ends[0].IsAutoMaterialSetback = true;
                column.Ends[1].IsAutoMaterialSetback = true;
            }
            else if (member is Joist)
            {
            }
            else if (member is HorizontalBrace horzBrace)
            {
                // For horizontal braces, tension at or below axialThreshold, or missing
                // altogether, switches that end to automatic tension. Compression is written only
                // above the threshold.
                if(leftLoads.Count()>0)
                {
                    var leftMaxTension = leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (leftMaxTension is not null)
                    {
                        var leftLoad = UtilMethods.KiloNewtonsToKips(leftMaxTension.N.Value.Kilonewtons);

                        if (leftLoad > axialThreshold)
                        {
                            horzBrace.Left.TensionLoad = leftLoad;
                        }
                        else
                        {
                            horzBrace.Ends[0].IsAutoTensionLoad = true;
                        }
                    }
                    else
                    {
                        horzBrace.Ends[0].IsAutoTensionLoad = true;
                    }
                    var leftMaxCompression = leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (leftMaxCompression is not null)
                    {
                        var leftLoad = UtilMethods.KiloNewtonsToKips(leftMaxCompression.N.Value.Kilonewtons);
                        if (System.Math.Abs(leftLoad) > axialThreshold)
                        {
                            horzBrace.Left.CompressionLoad = System.Math.Abs(leftLoad);
                        }
                    }
                }
                else
                {
                    horzBrace.Ends[0].IsAutoTensionLoad = true;
                }

                if(rightLoads.Count()>0)
                {
                    var rightMaxTension = rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxTension is not null)
                    {
                        var rightLoad = UtilMethods.KiloNewtonsToKips(rightMaxTension.N.Value.Kilonewtons);

                        if (rightLoad > axialThreshold)
                        {
                            horzBrace.Right.TensionLoad = rightLoad;
                        }
                        else
                        {
                            horzBrace.Ends[1].IsAutoTensionLoad = true;
                        }
                    }
                    else
                    {
                        horzBrace.Ends[1].IsAutoTensionLoad = true;
                    }
                    var rightMaxCompression = rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxCompression is not null)
                    {
                        var rightLoad = UtilMethods.KiloNewtonsToKips(rightMaxCompression.N.Value.Kilonewtons);
                        if (System.Math.Abs(rightLoad) > axialThreshold)
                        {
                            horzBrace.Right.CompressionLoad = System.Math.Abs(rightLoad);
                        }
                    }
                }
                else
                    horzBrace.Ends[1].IsAutoTensionLoad = true;

                // Both brace ends always receive HorzBracePlateSpecification connections and
                // main-member-offset setbacks, whatever the loads are.
                memberConnectionComponents[0].InputSpecification = new HorzBracePlateSpecification();
                memberConnectionComponents[1].InputSpecification = new HorzBracePlateSpecification();
                horzBrace.Ends[0].MemberSetbackType = MemberSetbackType.MainMemberOffset;
                horzBrace.Ends[1].MemberSetbackType = MemberSetbackType.MainMemberOffset;
            }
            else if (member is VerticalBrace vertBrace)
            {
                // Vertical braces follow the same tension and compression rules as horizontal
                // braces.
                if(leftLoads.Count()>0)
                {
                    var leftMaxTension = leftLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (leftMaxTension is not null)
                    {
                        var leftLoad = UtilMethods.KiloNewtonsToKips(leftMaxTension.N.Value.Kilonewtons);

                        if (leftLoad > axialThreshold)
                        {
                            vertBrace.Left.TensionLoad = leftLoad;
                        }
                        else
                        {
                            vertBrace.Ends[0].IsAutoTensionLoad = true;
                        }
                    }
                    else
                    {
                        vertBrace.Ends[0].IsAutoTensionLoad = true;
                    }
                    var leftMaxCompression = leftLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (leftMaxCompression is not null)
                    {
                        var leftLoad = UtilMethods.KiloNewtonsToKips(leftMaxCompression.N.Value.Kilonewtons);
                        if (System.Math.Abs(leftLoad) > axialThreshold)
                        {
                            vertBrace.Left.CompressionLoad = System.Math.Abs(leftLoad);
                        }
                    }
                }
                else
                {
                    vertBrace.Ends[0].IsAutoTensionLoad = true;
                }

                if(rightLoads.Count()>0)
                {
                    var rightMaxTension = rightLoads.Where(x => x.N.Value.Kilonewtons > 0).OrderByDescending(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxTension is not null)
                    {
                        var rightLoad = UtilMethods.KiloNewtonsToKips(rightMaxTension.N.Value.Kilonewtons);

                        if (rightLoad > axialThreshold)
                        {
                            vertBrace.Right.TensionLoad = rightLoad;
                        }
                        else
                        {
                            vertBrace.Ends[1].IsAutoTensionLoad = true;
                        }
                    }
                    else
                    {
                        vertBrace.Ends[1].IsAutoTensionLoad = true;
                    }
                    var rightMaxCompression = rightLoads.Where(x => x.N.Value.Kilonewtons < 0).OrderBy(x => x.N.Value.Kilonewtons).FirstOrDefault();
                    if (rightMaxCompression is not null)
                    {
                        var rightLoad = UtilMethods.KiloNewtonsToKips(rightMaxCompression.N.Value.Kilonewtons);
                        if (System.Math.Abs(rightLoad) > axialThreshold)
                        {
                            vertBrace.Right.CompressionLoad = System.Math.Abs(rightLoad);
                        }
                    }
                }
                else
                { vertBrace.Ends[1].IsAutoTensionLoad = true; }
                // Both ends always receive VertBracePlateSpecification connections, whatever the
                // loads are.
                memberConnectionComponents[0].InputSpecification = new VertBracePlateSpecification();
                memberConnectionComponents[1].InputSpecification = new VertBracePlateSpecification();
            }
        }
        /// <summary>
        /// Add the user added members to db
        /// </summary>
        /// <param name="addedMember"></param>
        /// <param name="logDetails"></param>
        /// <param name="materialFile"></param>
        /// <param name="toUpdate"></param>
        /// <param name="action"></param>
        /// <param name="sds2GARVERENProfileMapping"></param>
        /// <param name="gradeMatching"></param>
        /// <param name="setupJob"></param>
        /// <param name="loads"></param>
        private void AddNewMember(ComparisonResultDetails addedMember, GARVERENLogDetails logDetails, MaterialFile materialFile, List<(Member Member, List<Point3D> Points)> toUpdate, Transaction action, Dictionary<string, string> sds2GARVERENProfileMapping, List<GradeMatchingModel> gradeMatching, DesignData.SDS2.Setup.Job setupJob, IOrderedEnumerable<ExcelResultInternalForce1D> loads,double shearThreshold ,double axialThreshold, double momentThreshold, string momentType, string connectionType)
        {
            // Any exception in the steps below is logged and sets Success to false. The member is
            // then never added to the transaction.
            try
            {
                // The SECTIONSIZE detail must exist. If it is missing, FirstOrDefault returns
                // null, reading Name throws, and the catch records the message.
                var crossSectionName = addedMember.MemberDetails.Where(x => x.SDS2Type == SDS2Type.SECTIONSIZE).FirstOrDefault().Name;
                var crossSection = GARVERENImportDetails.GetCrossSection().FirstOrDefault(x => x.Name == crossSectionName);
                var structuralCurveMember = GARVERENImportDetails.GetMembers().FirstOrDefault(x => x.Id == addedMember.GARVERENId);
                // Keeps only the imported nodes whose names appear in this member's node list.
                var structuralPointConnections = GARVERENImportDetails.GetNodes().Where(x => structuralCurveMember.Nodes.ToList().Contains(x.Name)).ToList();
                var profile = crossSection.Profile;
                // A missing profile ends the method quietly: nothing is logged, nothing is added,
                // and the caller's commit creates no member for this entry.
                if (profile is null) { return; }
                // The mapping is keyed by GARVEREN profile name and yields the SDS2 section name.
                // Unmapped names go to materialFile.Find unchanged.
                if (sds2GARVERENProfileMapping.Any() && sds2GARVERENProfileMapping.ContainsKey(profile))
                {
                    profile = sds2GARVERENProfileMapping[crossSection.Profile];
                }
                // Looks up the dictionary key whose value is the comparison's member type name.
                // The key must match one of CreateMember's case labels, or CreateMember returns
                // null and the next steps throw.
                var memberTypeKey = UtilMethods.GetKeyFromValue(UtilMethods.GetSDSmemberTypesDict(), addedMember.MemberType.ToString());
                var result = CreateMember(memberTypeKey, materialFile.Find(profile), structuralCurveMember.LCSAdjustmentRotation.Radians);
                var nodes = GetNodesUsingFilter(structuralPointConnections, structuralCurveMember);
                // Points and loads are reorganised together for the member type, so the end
                // locations below match the end the loads are assigned to.
                var organizedResult = UtilMethods.OrganizeEndDataPerSDS2(nodes, loads, addedMember.MemberType);
                nodes = organizedResult.Item1;
                loads = organizedResult.Item2;
                // The first organised point becomes end 0 and the last becomes end 1.
                result.Ends[0].Location = nodes.FirstOrDefault();
                result.Ends[1].Location = nodes.LastOrDefault();
                var matType = crossSection.Material;
                // The grade lookup uses the section size of the created shape rather than the GARVEREN
                // profile name, so it reflects any profile mapping applied above.
                result.Grade = UtilMethods.GetSteelGrade(result.Shape.SectionSize, matType, materialFile, setupJob, gradeMatching, out string gradeError);
                if (!string.IsNullOrEmpty(gradeError))
                {
                    logDetails.Errors.Add(gradeError);
                }
                // Fewer than two rows give both ends an empty list, so AddConnectionsToMember
                // switches them to automatic design. Otherwise the start takes the rows with Index
                // 1 and the end takes the rows sharing the last row's Index.
                var leftLoads = loads.Count() > 1 ? loads.Where(x => x.Index == 1).ToList() : new List<ExcelResultInternalForce1D>();
                var rightLoads = loads.Count() > 1 ? loads.Where(x => x.Index == loads.Last().Index).ToList() : new List<ExcelResultInternalForce1D>();
                // Connections are configured on the member before it is added to the transaction.
                // The settings are committed along with the new member.
                AddConnectionsToMember(result, leftLoads, rightLoads, shearThreshold, axialThreshold, momentThreshold, momentType, connectionType);
                if (nodes.Count > 2)
                {
                    toUpdate.Add((result, nodes));
                }
                // Added last, so a member that failed at any earlier step is never put into the
                // transaction.
                action.Add(result);
                
            }
            catch (Exception ex)
            {
                logDetails.Success = false;
                logDetails.Errors.Add(ex.Message ?? "");
            }
        }
        /// <summary>
        /// Splits the model's objects into five typed lists by exact runtime type. The Objects
        /// collection is scanned once for each list.
        /// </summary>
        public (List<ExcelStructuralCurveMember>, List<ExcelStructuralPointConnection>, List<ExcelStructuralCrossSection>, List<ExcelStructuralMaterial>, List<ExcelResultInternalForce1D>) GetFilteredExcelModuleObjects(ExcelModel excelModel)
        {
            var structuralCurveMembers = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCurveMember))
                                                                                    .Cast<ExcelStructuralCurveMember>();
            var structuralPointConnections = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralPointConnection))
                                                               .Cast<ExcelStructuralPointConnection>();
            var crossSections = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCrossSection))
                                                               .Cast<ExcelStructuralCrossSection>();
            var structuralMaterial = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralMaterial))
                                                               .Cast<ExcelStructuralMaterial>();

            var structuralForce1ds = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelResultInternalForce1D))
                                                     .Cast<ExcelResultInternalForce1D>();
            return (structuralCurveMembers.ToList(), structuralPointConnections.ToList(), crossSections.ToList(), structuralMaterial.ToList(), structuralForce1ds.ToList());
        }
        /// <summary>
        /// Like GetFilteredExcelModuleObjects, but point connections, cross sections and materials
        /// are keyed by Name for direct lookup. A duplicate Name in any of them makes ToDictionary
        /// throw ArgumentException.
        /// </summary>
        public (List<ExcelStructuralCurveMember>, Dictionary<string, ExcelStructuralPointConnection>, Dictionary<string, ExcelStructuralCrossSection>, Dictionary<string, ExcelStructuralMaterial>) GetFilteredExcelModuleObjects2(ExcelModel excelModel)
        {
            var structuralCurveMembers = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCurveMember))
                                                                                    .Cast<ExcelStructuralCurveMember>();
            var structuralPointConnections = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralPointConnection))
                                                               .Cast<ExcelStructuralPointConnection>();
            var crossSections = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralCrossSection))
                                                               .Cast<ExcelStructuralCrossSection>();
            var structuralMaterial = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralMaterial))
                                                               .Cast<ExcelStructuralMaterial>();

            return (structuralCurveMembers.ToList(), structuralPointConnections.ToDictionary(x => x.Name, x => x), crossSections.ToDictionary(x => x.Name, x => x), structuralMaterial.ToDictionary(x => x.Name, x => x));
        }
        /// <summary>
        /// Returns only the objects whose exact type is ExcelStructuralMaterial, as a new list.
        /// </summary>
        public List<ExcelStructuralMaterial> GetFilteredExcelStructuralMaterislObjects(ExcelModel excelModel)
        {
            var structuralMaterial = excelModel.Objects.Where(x => x.GetType() == typeof(ExcelStructuralMaterial))
                                                               .Cast<ExcelStructuralMaterial>();

            return structuralMaterial.ToList();
        }
        /// <summary>
        /// Returns one point per node name, in the member's node order, with coordinates in inches.
        /// A node name missing from the dictionary gives null, and reading its X then throws.
        /// </summary>
        private List<DesignData.SDS2.Primitives.Point3D> GetNodes(Dictionary<string, ExcelStructuralPointConnection> excelStructuralPointConnection, ExcelStructuralCurveMember structuralCurveMember)
        {
            var nodes = structuralCurveMember.Nodes;

            List<DesignData.SDS2.Primitives.Point3D> points = new List<DesignData.SDS2.Primitives.Point3D>();
            foreach (var node in nodes)
            {
                var newPoint = excelStructuralPointConnection.GetValueOrDefault(node);

                points.Add(new DesignData.SDS2.Primitives.Point3D(ConvertToDouble(newPoint.X), ConvertToDouble(newPoint.Y), ConvertToDouble(newPoint.Z)));
            }
            return points;
        }
        /// <summary>
        /// Like GetNodes, but searches the list linearly for each node name. If two entries share a
        /// name, the first one is used.
        /// </summary>
        private List<DesignData.SDS2.Primitives.Point3D> GetNodesUsingFilter(List<ExcelStructuralPointConnection> excelStructuralPointConnections, ExcelStructuralCurveMember structuralCurveMember)
        {
            var nodes = structuralCurveMember.Nodes;

            List<DesignData.SDS2.Primitives.Point3D> points = new List<DesignData.SDS2.Primitives.Point3D>();
            foreach (var node in nodes)
            {
                var point = excelStructuralPointConnections.FirstOrDefault(x => x.Name == node);
                points.Add(new DesignData.SDS2.Primitives.Point3D(ConvertToDouble(point.X), ConvertToDouble(point.Y), ConvertToDouble(point.Z)));
            }
            return points;
        }
        /// <summary>
        /// Converts a length to total inches as feet times 12 plus inches. For example, 3 ft 4.5 in
        /// gives 40.5. A null value makes Value throw InvalidOperationException.
        /// </summary>
        private double ConvertToDouble(LengthFeet? coord)
        {
            return Convert.ToDouble(coord.Value.FeetInches.Feet * 12 + coord.Value.FeetInches.Inches);
        }
        /// <summary>
        /// The stream is closed as soon as Import returns, so the importer must finish reading
        /// before it returns.
        /// </summary>
        public ExcelModel ReadGARVERENFile(string filePath)
        {
            ExcelModel result = null;
            IExcelImportService service = GetImportReader();
            using (FileStream file = File.OpenRead(filePath))
            {
                result = service.Import(file);
            }
            return result;
        }
        /// <summary>
        /// Each call resolves the importer from a new scope, so separate reads do not share a
        /// service instance.
        /// </summary>
        private IExcelImportService GetImportReader() => SimpleInjector.Instance.CreateScope().GetService<IExcelImportService>();
        /// <summary>
        /// Builds an unsaved member for the given type name; the match is case-sensitive. Only Beam
        /// and Column receive the rotation. Joist and brace members ignore it, and any other name
        /// returns null.
        /// </summary>
        private Member? CreateMember(string? name, DesignData.SDS2.Setup.Shape? shape, double rotation)
        {
            switch (name)
            {
                case "Beam": return new Beam { Shape = shape, Rotation = rotation };
                case "Column": return new Column { Shape = shape, Rotation = rotation };
                case "Joist": return new Joist { Shape = shape };
                case "HorizontalBrace": return new HorizontalBrace { Shape = shape };
                case "VerticalBrace": return new VerticalBrace { Shape = shape };
                default: return null;
            }
        }
        /// <summary>
        /// Flattens the validation errors into one message per property result, using the
        /// Message_PropertyMessage format. An error with no results adds nothing.
        /// </summary>
        private void AddErrorsInLogs(GARVERENLogDetails logDetails, ExcelModel excelModel)
        {

            foreach (var eve in excelModel.ValidationErrors)
            {
                if (eve.ValidationResults.Any())
                {
                    foreach (var ve in eve.ValidationResults)
                    {
                        logDetails.Errors.Add(string.Format(Resources.Message_PropertyMessage, ve.Property, ve.Message)); 
                    }
                }
            }

        }
        /// <summary>
        /// For each member with more than two points, sets a roll type and mid-ordinate from how
        /// far the second point lies off the straight line between the first and last points. Each
        /// member uses its own transaction. A failed lock or commit is logged, and the loop moves
        /// on to the next member.
        /// </summary>
        private void UpdateMembers(Job job, GARVERENLogDetails logDetails, List<(Member, List<DesignData.SDS2.Primitives.Point3D>)> toUpdate)
        {
            var counter = 1; var counterMax = toUpdate.Count;
            foreach (var item in toUpdate)
            {
                using var action = new Transaction(job, new ImmediateLockHandler(), ignoreWarnings: false);

                // Integer percentage of the queued members processed so far, reported before each
                // member is handled.
                var progress = (counter * 100) / counterMax;
                OnProgressUpdated(new ProgressEventArgs(string.Format(Resources.Progress_ModifyMember, progress)));

                action.Add(item.Item1);
                if (action.Lock())
                {
                    try
                    {
                        // The roll is computed only for Beam members. For any other type the cast
                        // throws, and the catch below logs the message.
                        Beam beam = (Beam)item.Item1;
                        List<DesignData.SDS2.Primitives.Point3D> member_points = item.Item2;
                        // The chord runs from the first point to the last. Only the second point
                        // is used to measure curvature, and any further intermediate points do not
                        // affect the result.
                        Line3D full_span = new Line3D(member_points[0], member_points[member_points.Count - 1]);
                        // The foot of the perpendicular from the second point to the chord. Its
                        // distance from the second point is the mid-ordinate, which is never
                        // negative at this stage.
                        DesignData.SDS2.Primitives.Point3D mid_point = full_span.ProjectPointOntoLine(member_points[1]);
                        double midpoint_eccentricity = member_points[1].CalculateDistanceTo(mid_point);
                        // A unit vector from the chord to the second point. For points (0,0,0),
                        // (60,0,6) and (120,0,0), the foot is (60,0,0), the mid-ordinate is 6, and
                        // the direction is global +Z.
                        DesignData.SDS2.Primitives.Vector3D mid_to_load = (member_points[1] - mid_point).Normalize();
                        DesignData.SDS2.Primitives.Matrix points_orientation = beam.ToGlobalCoordinates;
                        // The offset direction is compared with the beam's local axes within 45
                        // degrees. Near +Y gives InRadius, near -Y gives InRadius with a negative
                        // mid-ordinate, near +Z gives InCamber, and near -Z gives InCamber with a
                        // negative mid-ordinate.
                        if (points_orientation.YAxis.Angle(mid_to_load) <= (System.Math.PI / 4))
                        {
                            beam.RollType = RollType.InRadius;
                        }
                        else if ((points_orientation.YAxis * -1).Angle(mid_to_load) <= (System.Math.PI / 4))
                        {
                            beam.RollType = RollType.InRadius;
                            midpoint_eccentricity *= -1;
                        }
                        else if (points_orientation.ZAxis.Angle(mid_to_load) <= (System.Math.PI / 4))
                        {
                            beam.RollType = RollType.InCamber;
                        }
                        else if ((points_orientation.ZAxis * -1).Angle(mid_to_load) <= (System.Math.PI / 4))
                        {
                            beam.RollType = RollType.InCamber;
                            midpoint_eccentricity *= -1;
                        }
                        else { beam.RollType = RollType.InRadius; } // set as default to y
                        // Stored in the same units as the points, which ConvertToDouble gives in
                        // inches.
                        beam.MidOrdinateRoll = midpoint_eccentricity;
                    }
                    catch (Exception ex)
                    {
                        logDetails.Success = false;
                        logDetails.Errors.Add(ex.Message ?? "");
                    }
                    // The commit runs even when the roll calculation threw. Any property set
                    // before the throw is kept, and the commit's own failure, if any, is logged
                    // separately.
                    var result = action.Commit(true);
                    if (!result)
                    {
                        logDetails.Success = false;
                        logDetails.Errors.Add(result);
                    }
                }
                else
                {
                    logDetails.Success = false;
                    logDetails.Errors.Add(Resources.Error_JobCannotLock);
                }
                // Advances for every queued member, including ones whose lock failed, so the
                // progress report ends at 100.
                counter++;
            }
        }
    }
}
