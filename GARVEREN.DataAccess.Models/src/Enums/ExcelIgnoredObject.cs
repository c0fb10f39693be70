/*
 * Lists 37 object kinds, numbered 0 to 36 by their position. No value is pinned, so inserting or
 * reordering a member renumbers every member after it.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    /// <summary>
    /// Most names match ExcelWorksheetEnum members without the Excel prefix, but the numbers
    /// differ: StructuralLoadGroup is 0 here while ExcelStructuralLoadGroup is 25. Convert between
    /// the two by name, not by casting.
    /// </summary>
    public enum ExcelIgnoredObject
    {
        StructuralLoadGroup,
        StructuralLoadCase,
        StructuralLoadCombination,
        StructuralPointAction,
        StructuralPointMoment,
        StructuralCurveAction,
        StructuralCurveMoment,
        StructuralSurfaceAction,
        StructuralSurfaceActionThermal,
        StructuralPointActionFree,
        StructuralCurveActionFree,
        StructuralSurfaceActionFree,
        StructuralPointSupport,
        StructuralSurfaceConnection,
        StructuralCurveConnection,
        StructuralEdgeConnection,
        RelConnectsStructuralMember,
        RelConnectsSurfaceEdge,
        RelConnectsRigidLink,
        RelConnectsRigidMember,
        RelConnectsRigidCross,
        StructuralMaterial,
        StructuralCrossSection,
        CompositeShapeDef,
        StructuralPointConnection,
        StructuralCurveEdge,
        StructuralCurveMember,
        StructuralCurveMemberRib,
        StructuralSurfaceMember,
        StructuralSurfaceMemberOpening,
        StructuralSurfaceMemberRegion,
        StructuralProxyElement,
        StructuralStorey,
        StructuralCurveMemberVarying,
        StructuralCurveActionThermal,
        StructuralSurfaceActionDistribution,
        ResultInternalForce1D
    }
}
