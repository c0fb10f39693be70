/*
 * Builds a fresh list of model objects on each call, describing one small structure. It holds
 * project and model information, two materials, three cross-sections, five nodes and three curve
 * members. It also has a slab with its opening, region, rib and edge, supports, hinges and rigid
 * links, a storey, load groups, cases and a combination. Point, line, surface and thermal loads
 * follow, with a support deformation, two result rows and a proxy element. Objects refer to each
 * other only through name strings, which Named assigns together with a new Guid. The two result
 * rows are not passed through Named.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;
using UnitsNet;

namespace GARVEREN.Tests
{
    /// <summary>A small valid model holding one object of every kind the configurations know.</summary>
    internal static class SampleModel
    {
        /// <summary>
        /// Returns count straight-line segments for the Segments, EdgeShapes and Edges arrays. The
        /// count follows the node or point list: an open curve through two points takes Lines(1),
        /// and a closed outline through n points takes Lines(n). For example, S1 has four nodes and
        /// Lines(4), O1 has three and Lines(3), LFF1 has two points and Lines(1), and SFF1 has
        /// three points and Lines(3). A count of zero gives an empty array.
        /// </summary>
        private static ExcelCurveShape[] Lines(int count)
        {
            // A new array is made on every call, so no two objects share a segment list.
            var shapes = new ExcelCurveShape[count];
            // Each slot gets its own ExcelCurveShape instance.
            for (var i = 0; i < count; i++) shapes[i] = new ExcelCurveShape(ExcelCurveGeometricalShape.Line);
            // The result has exactly count elements, all of the Line kind.
            return shapes;
        }

        /// <summary>
        /// Sets the name that other objects use to point at this one and a fresh Id. It then hands
        /// back the same instance, so the call can sit inline in the collection initializer.
        /// Because T is the concrete type, the caller keeps access to type-specific members, as the
        /// proxy below needs for Vertices and Faces.
        /// </summary>
        private static T Named<T>(T item, string name) where T : ExcelObjectBase
        {
            // Every cross-reference string in the list must match this name exactly. Renaming
            // "N1", for example, would leave B1, C1, S1 and the other objects that list it without
            // a matching object.
            item.Name = name;
            // A new Guid is made each time, so two calls to Objects produce lists whose Id values
            // differ.
            item.Id = Guid.NewGuid();
            // Returns the argument itself, which lets the call be nested inside the initializer.
            return item;
        }

        /// <summary>
        /// Each material, cross-section, node, member, surface, support, load group, load case or
        /// combination named as a reference belongs to an object placed earlier in the list. For
        /// instance, LC1 names LG1, CO1 names LC1 and LC2, and D1 names Sn1. CS3 also names
        /// something inside itself: its Profile "Shape1" matches the Name of its own Definition.
        /// </summary>
        public static List<IExcelModuleObject> Objects()
        {
            // One metre, scaled to place the nodes. N1 to N4 form a 5 m by 5 m square at z = 0: N2
            // at x = 5 m, N3 at x = y = 5 m and N4 at y = 5 m. N5 sits 3 m above N1, the same 3 m
            // the storey "Level 1" uses as HeightLevel. B1 therefore runs 5 m along x and C1 runs
            // 3 m upward.
            var m = Length.FromMeters(1);
            // With CoordinateDefinition.Relative, positions run from 0 to 1. Sb1 and M1, at
            // PositionX 0.5, sit halfway along the 5 m beam B1, at 2.5 m, and loads with
            // StartPoint 0 and EndPoint 1 span its whole length. Parallel arrays have matching
            // lengths and line up by position. CO1 gives LC1 the factor 1.35 and LC2 the factor
            // 1.5, each with multiplier 1. V1 gives CS1 and CS2 spans of 0.5 each, which sum to 1,
            // with alignments Centre and Top.
            var objects = new List<IExcelModuleObject>
            {
                Named(new ExcelProjectInformation { Description = "Sample project", ProjectNumber = "P-1" }, "Project"),
                Named(new ExcelModelInformation { Description = "Sample model", SourceApplication = "Tests", SystemOfUnits = ExcelSystemOfUnits.Metric,
                    GlobalCoordinateSystem = ExcelGlobalCoordinateSystem.ZVertical, LocalCoordinateSystem = ExcelLocalCoordinateSystem.ZYX,
                    NationalCode = ExcelNationalCode.EC_Standard_EN }, "Model"),
                Named(new ExcelStructuralMaterial { Type = ExcelMaterialType.Steel, Quality = "S235", EModulus = Pressure.FromMegapascals(210000),
                    UnitMass = Density.FromKilogramsPerCubicMeter(7850), PoissonCoefficient = 0.3 }, "S235"),
                Named(new ExcelStructuralMaterial { Type = ExcelMaterialType.Concrete, Quality = "C30/37" }, "C30"),
                Named(new ExcelStructuralCrossSection { Material = "S235", CrossSectionType = ExcelCrossSectionType.Manufactured, Profile = "IPE200",
                    FormCode = 1, DescriptionId = 1 }, "CS1"),
                Named(new ExcelStructuralCrossSection { Material = "S235", CrossSectionType = ExcelCrossSectionType.Parametric, Shape = ExcelProfileLibraryId.Rectangle,
                    Parameters = new[] { Length.FromMillimeters(300), Length.FromMillimeters(500) } }, "CS2"),
                Named(new ExcelStructuralCrossSection { Material = "S235", CrossSectionType = ExcelCrossSectionType.General, Profile = "Shape1", Definition =
                new ExcelCompositeShapeDef { Name = "Shape1", Materials = new[] { "S235" }, PolygonContours = new[] { new ExcelPolygonContour(
                    new ExcelPoint2D(Length.Zero, Length.Zero), new ExcelPoint2D(Length.FromMillimeters(100), Length.Zero),
                    new ExcelPoint2D(Length.FromMillimeters(100), Length.FromMillimeters(100)), new ExcelPoint2D(Length.Zero, Length.FromMillimeters(100))) } } }, "CS3"),
                Named(new ExcelStructuralPointConnection { X = Length.Zero, Y = Length.Zero, Z = Length.Zero }, "N1"),
                Named(new ExcelStructuralPointConnection { X = 5 * m, Y = Length.Zero, Z = Length.Zero }, "N2"),
                Named(new ExcelStructuralPointConnection { X = 5 * m, Y = 5 * m, Z = Length.Zero }, "N3"),
                Named(new ExcelStructuralPointConnection { X = Length.Zero, Y = 5 * m, Z = Length.Zero }, "N4"),
                Named(new ExcelStructuralPointConnection { X = Length.Zero, Y = Length.Zero, Z = 3 * m }, "N5"),
                Named(new ExcelStructuralCurveMember { CrossSection = "CS1", Nodes = new[] { "N1", "N2" }, Segments = Lines(1),
                    Type = new ExcelFlexibleEnum<ExcelMember1DType>(ExcelMember1DType.Beam), LCSAdjustmentLCS = ExcelCurveLCSType.VectorZ,
                    LCSAdjustmentX = Length.Zero, LCSAdjustmentY = Length.Zero, LCSAdjustmentZ = m, SystemLine = ExcelCurveAlignment.Top,
                    Behaviour = ExcelCurveBehaviour.Standard, Layer = "Beams", Color = "#FF0000" }, "B1"),
                Named(new ExcelStructuralCurveMember { CrossSection = "CS2", Nodes = new[] { "N1", "N5" }, Segments = Lines(1),
                    Type = new ExcelFlexibleEnum<ExcelMember1DType>(ExcelMember1DType.Column), LCSAdjustmentLCS = ExcelCurveLCSType.VectorY,
                    LCSAdjustmentX = Length.Zero, LCSAdjustmentY = m, LCSAdjustmentZ = Length.Zero, SystemLine = ExcelCurveAlignment.Centre,
                    Behaviour = ExcelCurveBehaviour.Standard, Layer = "Columns" }, "C1"),
                Named(new ExcelStructuralCurveMemberVarying { CrossSections = new[] { "CS1", "CS2" }, Spans = new double?[] { 0.5, 0.5 },
                    Alignments = new ExcelCurveAlignment?[] { ExcelCurveAlignment.Centre, ExcelCurveAlignment.Top } }, "V1"),
                Named(new ExcelStructuralSurfaceMember { Material = "C30", Type = new ExcelFlexibleEnum<ExcelMember2DType>(ExcelMember2DType.Plate),
                    Thickness = new ExcelMemberThickness { Distribution = ExcelSurfaceDistributionVarying.Constant, ThicknessFirst = Length.FromMillimeters(200) },
                    Alignment = ExcelMember2DAlignment.Centre, Nodes = new[] { "N1", "N2", "N3", "N4" }, EdgeShapes = Lines(4), Layer = "Slabs",
                    LCSAdjustmentLCS = ExcelMember2DLCSType.XByVector, LCSAdjustmentX = m, LCSAdjustmentY = Length.Zero, LCSAdjustmentZ = Length.Zero,
                    Shape = ExcelMember2DShape.Flat, Behaviour = ExcelMember2DBehaviour.Isotropic }, "S1"),
                Named(new ExcelStructuralSurfaceMemberOpening { Member2D = "S1", Nodes = new[] { "N1", "N2", "N3" }, EdgeShapes = Lines(3) }, "O1"),
                Named(new ExcelStructuralSurfaceMemberRegion { Member2D = "S1", Material = "C30", Thickness = Length.FromMillimeters(250),
                    Alignment = ExcelMember2DAlignment.Centre, Nodes = new[] { "N1", "N2", "N3" }, EdgeShapes = Lines(3) }, "R1"),
                Named(new ExcelStructuralCurveMemberRib { CrossSection = "CS1", Member2D = "S1", Nodes = new[] { "N1", "N3" }, Segments = Lines(1),
                    Alignment = ExcelRibAlignment.Centre, TypeOfConnection = ExcelTypeOfConnection.FullShearConnection, Position = ExcelRibShape.TSym,
                    Behaviour = ExcelCurveBehaviour.Standard, EffectiveWidth = ExcelRibWidth.Width, Layer = "Ribs",
                    WidthLeftForCheck = Length.FromMillimeters(500), WidthRightForCheck = Length.FromMillimeters(500),
                    WidthLeftForForces = Length.FromMillimeters(500), WidthRightForForces = Length.FromMillimeters(500) }, "RB1"),
                Named(new ExcelStructuralCurveEdge { Member2D = "S1", Nodes = new[] { "N2", "N4" }, Segments = Lines(1) }, "E1"),
                Named(new ExcelStructuralPointSupport { Type = ExcelBoundaryNodeCondition.Fixed, BoundaryCondition = ExcelStructuralPointSupportType.InNode, Node = "N1",
                    CoordinateSystem = ExcelCoordinateSystem.Global, TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid,
                    TranslationZType = ExcelConstraintType.Flexible, TranslationZStiffness = ForcePerLength.FromKilonewtonsPerMeter(1000),
                    RotationXType = ExcelConstraintType.Free, RotationYType = ExcelConstraintType.Free, RotationZType = ExcelConstraintType.Free }, "Sn1"),
                Named(new ExcelStructuralPointSupport { Type = ExcelBoundaryNodeCondition.Hinged, BoundaryCondition = ExcelStructuralPointSupportType.OnBeam, Member = "B1",
                    CoordinateSystem = ExcelCoordinateSystem.Global, CoordinateDefinition = ExcelCoordinateDefinition.Relative, Origin = ExcelOrigin.FromStart, PositionX = 0.5,
                    TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid,
                    RotationXType = ExcelConstraintType.Free, RotationYType = ExcelConstraintType.Free, RotationZType = ExcelConstraintType.Free }, "Sb1"),
                Named(new ExcelStructuralCurveConnection { Member = "B1", Type = ExcelBoundaryNodeCondition.Hinged, CoordinateSystem = ExcelCoordinateSystem.Local,
                    CoordinateDefinition = ExcelCoordinateDefinition.Relative, Origin = ExcelOrigin.FromStart, StartPoint = 0d, EndPoint = 1d,
                    TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid,
                    RotationXType = ExcelConstraintType.Free, RotationYType = ExcelConstraintType.Free, RotationZType = ExcelConstraintType.Free }, "Sl1"),
                Named(new ExcelStructuralEdgeConnection { Type = ExcelBoundaryNodeCondition.Hinged, BoundaryCondition = ExcelStructuralEdgeConnectionType.OnEdge, Member2D = "S1", Edge = 1,
                    CoordinateSystem = ExcelCoordinateSystem.Local, CoordinateDefinition = ExcelCoordinateDefinition.Relative, Origin = ExcelOrigin.FromStart, StartPoint = 0d, EndPoint = 1d,
                    TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid,
                    RotationXType = ExcelConstraintType.Free, RotationYType = ExcelConstraintType.Free, RotationZType = ExcelConstraintType.Free }, "Se1"),
                Named(new ExcelStructuralSurfaceConnection { Member2D = "S1", SubsoilName = "Soil", SubsoilC1X = SpecificWeight.FromKilonewtonsPerCubicMeter(50),
                    SubsoilC1Y = SpecificWeight.FromKilonewtonsPerCubicMeter(50), SubsoilC1Z = "Flexible", SubsoilStiffness = SpecificWeight.FromKilonewtonsPerCubicMeter(80),
                    SubsoilC2X = ForcePerLength.FromKilonewtonsPerMeter(10), SubsoilC2Y = ForcePerLength.FromKilonewtonsPerMeter(10) }, "Ss1"),
                Named(new ExcelRelConnectsStructuralMember { Member = "B1", Position = ExcelPosition.Begin, TranslationXType = ExcelConstraintType.Rigid,
                    TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid, RotationXType = ExcelConstraintType.Rigid,
                    RotationYType = ExcelConstraintType.Free, RotationZType = ExcelConstraintType.Free }, "H1"),
                Named(new ExcelRelConnectsRigidLink { Nodes = new[] { "N2", "N3" }, HingesPosition = ExcelHingesPosition.None }, "L1"),
                Named(new ExcelRelConnectsRigidMember { Node = "N5", Members1D = new[] { "B1" }, Type = ExcelBoundaryNodeCondition.Fixed,
                    TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid,
                    RotationXType = ExcelConstraintType.Rigid, RotationYType = ExcelConstraintType.Rigid, RotationZType = ExcelConstraintType.Rigid }, "RM1"),
                Named(new ExcelRelConnectsRigidCross { Members = new[] { "B1", "C1" }, Type = ExcelBoundaryNodeCondition.Fixed,
                    TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid,
                    RotationXType = ExcelConstraintType.Rigid, RotationYType = ExcelConstraintType.Rigid, RotationZType = ExcelConstraintType.Rigid }, "RC1"),
                Named(new ExcelRelConnectsSurfaceEdge { Member2D = "S1", Edge = 2, CoordinateDefinition = ExcelCoordinateDefinition.Relative, Origin = ExcelOrigin.FromStart,
                    StartPoint = 0d, EndPoint = 1d, TranslationXType = ExcelConstraintType.Rigid, TranslationYType = ExcelConstraintType.Rigid, TranslationZType = ExcelConstraintType.Rigid,
                    RotationXType = ExcelConstraintType.Free, RotationYType = ExcelConstraintType.Free, RotationZType = ExcelConstraintType.Free }, "HE1"),
                Named(new ExcelStructuralStorey { HeightLevel = 3 * m }, "Level 1"),
                Named(new ExcelStructuralLoadGroup { LoadGroupType = ExcelLoadGroupType.Permanent, Relation = ExcelRelation.Standard }, "LG1"),
                Named(new ExcelStructuralLoadGroup { LoadGroupType = ExcelLoadGroupType.Variable, Relation = ExcelRelation.Exclusive,
                    Load = new ExcelFlexibleEnum<ExcelLoad>(ExcelLoad.Offices) }, "LG2"),
                Named(new ExcelStructuralLoadCase { Description = "Dead", ActionType = ExcelActionType.Permanent, LoadGroup = "LG1", LoadType = ExcelLoadCaseType.SelfWeight }, "LC1"),
                Named(new ExcelStructuralLoadCase { Description = "Live", ActionType = ExcelActionType.Variable, LoadGroup = "LG2", LoadType = ExcelLoadCaseType.Static,
                    Duration = ExcelDuration.Short }, "LC2"),
                Named(new ExcelStructuralLoadCombination { Description = "ULS", Category = ExcelLoadCaseCombinationCategory.UltimateLimitState,
                    Type = ExcelLoadCaseCombinationType.Linear, LoadCases = new[] { "LC1", "LC2" }, LoadFactors = new double?[] { 1.35, 1.5 },
                    LoadMultipliers = new double?[] { 1, 1 } }, "CO1"),
                Named(new ExcelStructuralPointAction { ForceAction = ExcelPointForceAction.InNode, ReferenceNode = "N2", LoadCase = "LC2",
                    Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard), Direction = ExcelActionDirection.Z, Value = Force.FromKilonewtons(-10),
                    CoordinateSystem = ExcelCoordinateSystem.Global }, "F1"),
                Named(new ExcelStructuralPointMoment { ForceAction = ExcelPointForceAction.OnBeam, ReferenceMember = "B1", LoadCase = "LC2",
                    Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard), Direction = ExcelMomentDirection.My, Value = Torque.FromKilonewtonMeters(5),
                    CoordinateSystem = ExcelCoordinateSystem.Global, CoordinateDefinition = ExcelCoordinateDefinition.Relative, PositionX = 0.5, Origin = ExcelOrigin.FromStart, Repeat = 1 }, "M1"),
                Named(new ExcelStructuralPointActionFree { LoadCase = "LC2", Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard),
                    Direction = ExcelActionDirection.Z, Value = Force.FromKilonewtons(-3), X = m, Y = m, Z = Length.Zero, CoordinateSystem = ExcelCoordinateSystem.Global }, "FF1"),
                Named(new ExcelStructuralCurveAction { ForceAction = ExcelCurveForceAction.OnBeam, Member = "B1", LoadCase = "LC1",
                    Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard), Distribution = ExcelCurveDistribution.Uniform,
                    Direction = ExcelActionDirection.Z, Value = ForcePerLength.FromKilonewtonsPerMeter(-2), CoordinateSystem = ExcelCoordinateSystem.Global,
                    Location = ExcelLocation.Length, CoordinateDefinition = ExcelCoordinateDefinition.Relative, Origin = ExcelOrigin.FromStart,
                    Extent = ExcelExtentOfForceOnBeam.Full, StartPoint = 0d, EndPoint = 1d }, "LF1"),
                Named(new ExcelStructuralCurveActionFree { LoadCase = "LC2", Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard),
                    Distribution = ExcelCurveDistribution.Uniform, Direction = ExcelActionDirection.Z, Value = ForcePerLength.FromKilonewtonsPerMeter(-1),
                    Segments = Lines(1), CoordinateSystem = ExcelCoordinateSystem.Global, Location = ExcelLocation.Length,
                    CoordinatesX = new Length?[] { Length.Zero, m }, CoordinatesY = new Length?[] { Length.Zero, Length.Zero }, CoordinatesZ = new Length?[] { Length.Zero, Length.Zero } }, "LFF1"),
                Named(new ExcelStructuralCurveActionThermal { ForceAction = ExcelCurveForceAction.OnBeam, Member = "B1", LoadCase = "LC2",
                    Variation = ExcelTemperatureVariation.Constant, DeltaT = Temperature.FromDegreesCelsius(20), CoordinateDefinition = ExcelCoordinateDefinition.Relative,
                    Origin = ExcelOrigin.FromStart, StartPoint = 0d, EndPoint = 1d }, "LT1"),
                Named(new ExcelStructuralCurveMoment { ForceAction = ExcelCurveForceAction.OnBeam, Member = "B1", LoadCase = "LC2",
                    Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard), Distribution = ExcelCurveDistribution.Uniform,
                    Direction = ExcelMomentDirection.Mx, Value1 = TorquePerLength.FromKilonewtonMetersPerMeter(1), CoordinateSystem = ExcelCoordinateSystem.Global,
                    Location = ExcelLocation.Length, CoordinateDefinition = ExcelCoordinateDefinition.Relative, Origin = ExcelOrigin.FromStart,
                    Extent = ExcelExtentOfForceOnBeam.Full, StartPoint = 0d, EndPoint = 1d }, "LM1"),
                Named(new ExcelStructuralSurfaceAction { ForceAction = ExcelSurfaceForceAction.On2DMember, Member2DReference = "S1", LoadCase = "LC2",
                    Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard), Direction = ExcelActionDirection.Z, Value = Pressure.FromKilonewtonsPerSquareMeter(-5),
                    CoordinateSystem = ExcelCoordinateSystem.Global, Location = ExcelLocation.Length }, "SF1"),
                Named(new ExcelStructuralSurfaceActionFree { LoadCase = "LC2", Type = new ExcelFlexibleEnum<ExcelActionLoadType>(ExcelActionLoadType.Standard),
                    Direction = ExcelActionDirection.Z, Distribution = ExcelSurfaceDistribution.Uniform,
                    Q = new ExcelStructuralSurfaceActionFreeLoadDefinition { ValueFirst = Pressure.FromKilonewtonsPerSquareMeter(-2) },
                    Validity = ExcelValidity.All, LocalZDirection = ExcelLocalZDirection.Positive, CoordinateSystem = ExcelFreeLoadCoordinateSystem.Global,
                    Location = ExcelLocation.Length, CoordinatesX = new Length?[] { Length.Zero, m, m }, CoordinatesY = new Length?[] { Length.Zero, Length.Zero, m },
                    CoordinatesZ = new Length?[] { Length.Zero, Length.Zero, Length.Zero }, EdgeShapes = Lines(3) }, "SFF1"),
                Named(new ExcelStructuralSurfaceActionThermal { Member2D = "S1", LoadCase = "LC2", Variation = ExcelTemperatureVariation.Constant,
                    Value1 = Temperature.FromDegreesCelsius(10) }, "ST1"),
                Named(new ExcelStructuralSurfaceActionDistribution { Type = ExcelSurfaceActionDistributionType.Edges, Nodes = new[] { "N1", "N2", "N3" },
                    Edges = Lines(3), Layer = "Loads", LCSAdjustmentLCS = ExcelMember2DLCSType.XByVector, LCSAdjustmentX = m, LCSAdjustmentY = Length.Zero,
                    LCSAdjustmentZ = Length.Zero, DistributionTo = ExcelSurfaceActionDistributionTo.TwoWay }, "SD1"),
                Named(new ExcelStructuralPointSupportDeformation { PointSupport = "Sn1", LoadCase = "LC2", Direction = ExcelDeformationDirection.Z,
                    Translation = Length.FromMillimeters(-5) }, "D1"),
                new ExcelResultInternalForce1D { ResultOn = ExcelResultOn.OnBeam, Member = "B1", ResultFor = ExcelResultFor.LoadCase, LoadCase = "LC1",
                    Index = 1, Section = Length.Zero, N = Force.FromKilonewtons(1), Vy = Force.Zero, Vz = Force.FromKilonewtons(2),
                    Mx = Torque.Zero, My = Torque.FromKilonewtonMeters(3), Mz = Torque.Zero },
                new ExcelResultInternalForce2D { ResultOn = ExcelResultOn.Unknown, Member2D = "S1", Edge = 1, ResultFor = ExcelResultFor.LoadCombination,
                    LoadCombination = "CO1", Index = 1, Section = Length.Zero, Mx = TorquePerLength.FromKilonewtonMetersPerMeter(1), My = TorquePerLength.Zero, Mxy = TorquePerLength.Zero,
                    Vx = ForcePerLength.Zero, Vy = ForcePerLength.Zero, Nx = ForcePerLength.FromKilonewtonsPerMeter(2), Ny = ForcePerLength.Zero, Nxy = ForcePerLength.Zero },
            };
            // The proxy is kept in a typed variable so that its vertices and faces can be attached
            // to the same instance before it goes into the list.
            var proxy = Named(new ExcelStructuralProxyElement { Color = "#00FF00", Material = "S235", Layer = "Proxies" }, "P1");
            // Each vertex names its owner "P1" explicitly, so this string must stay equal to the
            // proxy's name. Indices 1 to 3 place the corners at (0,0,0), (1 m,0,0) and (1 m,1
            // m,0).
            proxy.Vertices = new[]
            {
                new ExcelStructuralProxyElementVertex { StructuralProxyElement = "P1", Index = 1, X = Length.Zero, Y = Length.Zero, Z = Length.Zero },
                new ExcelStructuralProxyElementVertex { StructuralProxyElement = "P1", Index = 2, X = m, Y = Length.Zero, Z = Length.Zero },
                new ExcelStructuralProxyElementVertex { StructuralProxyElement = "P1", Index = 3, X = m, Y = m, Z = Length.Zero },
            };
            // The face repeats the owner name "P1", and its text "1 2 3" lists the same numbers as
            // the three vertex Index values.
            proxy.Faces = new[] { new ExcelStructuralProxyElementFace("P1", 1, "1 2 3") };
            // The proxy is appended after the initializer, so it follows the two result rows as
            // the last object.
            objects.Add(proxy);
            // Callers get a new list each time, so changing it does not affect later calls.
            return objects;
        }
    }
}
