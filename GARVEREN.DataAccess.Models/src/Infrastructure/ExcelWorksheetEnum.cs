/*
 * Numbers every worksheet kind with explicit, contiguous values from 1 to 44, grouped by topic.
 * The groups run from project and model through materials, members, connections, storeys and loads
 * to results. No member is 0, so default(ExcelWorksheetEnum) matches none of them. Names mostly
 * mirror ExcelIgnoredObject with an added Excel prefix, but the numbers differ, so convert between
 * the two by name.
 */
namespace GARVEREN.DataAccess.Models.Infrastructure
{
    public enum ExcelWorksheetEnum
    {
	    /// <summary>
	    /// ExcelProject, ExcelModel, SurfaceMemberVarying (14), PointSupportDeformation (39),
	    /// ProxyElementVertex (41), ProxyElementFace (42) and ResultInternalForce2D (44) have no
	    /// same-named member in ExcelIgnoredObject.
	    /// </summary>
	    ExcelProject = 1,
	    ExcelModel = 2,
        // Materials
        ExcelStructuralMaterial = 3,
        // Cross section
        ExcelStructuralCrossSection = 4,
        ExcelCompositeShapeDef = 5,
        // Connections
        ExcelStructuralPointConnection = 6,
        // Members
        ExcelStructuralCurveMember = 7,
        ExcelStructuralCurveMemberVarying = 8,
        ExcelStructuralCurveMemberRib = 9,
        ExcelStructuralCurveEdge = 10,
        ExcelStructuralSurfaceMember = 11,
        ExcelStructuralSurfaceMemberOpening = 12,
        ExcelStructuralSurfaceMemberRegion = 13,
        ExcelStructuralSurfaceMemberVarying = 14,
        ExcelStructuralPointSupport = 15,
        // Connection of structural elements
        ExcelStructuralEdgeConnection = 16,
        ExcelStructuralCurveConnection = 17,
        ExcelStructuralSurfaceConnection = 18,
        // Relationships of structural elements
        ExcelRelConnectsStructuralMember = 19,
        ExcelRelConnectsRigidLink = 20,
        ExcelRelConnectsRigidMember = 21,
        ExcelRelConnectsSurfaceEdge = 22,
        ExcelRelConnectsRigidCross = 23,
        // Stories
        ExcelStructuralStorey = 24,
        // Load
        ExcelStructuralLoadGroup = 25,
        ExcelStructuralLoadCase = 26,
        ExcelStructuralLoadCombination = 27,
        ExcelStructuralPointAction = 28,
        ExcelStructuralPointActionFree = 29,
        ExcelStructuralCurveAction = 30,
        ExcelStructuralCurveActionFree = 31,
        ExcelStructuralCurveActionThermal = 32,
        ExcelStructuralSurfaceAction = 33,
        ExcelStructuralSurfaceActionFree = 34,
        ExcelStructuralSurfaceActionThermal = 35,
        ExcelStructuralSurfaceActionDistribution = 36,
        ExcelStructuralPointMoment = 37,
        ExcelStructuralCurveMoment = 38,
        ExcelStructuralPointSupportDeformation = 39,
        ExcelStructuralProxyElement = 40,
        ExcelStructuralProxyElementVertex = 41,
        ExcelStructuralProxyElementFace = 42,
        // Result
        ExcelResultInternalForce1D = 43,
        ExcelResultInternalForce2D = 44
    }
}
