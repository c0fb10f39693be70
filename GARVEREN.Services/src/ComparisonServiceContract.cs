/*
 * Plain data containers with no behavior: a per-member comparison record can carry a list of SDS2
 * member details, which inherit an ID, status and SDS2 type from MemberDetails, and a curve member
 * record holds its nodes with 3D locations.
 */
using DesignData.SDS2.Primitives;
using GARVEREN.DataAccess.Models;
using GARVEREN.Infrastructure;
using UnitsNet;

namespace GARVEREN.Services;

public class ComparisonResultDetails
{
    /// <summary>
    /// Each new instance gets a fresh Guid unless the value is overwritten.
    /// </summary>
    public Guid ID { get; set; } = Guid.NewGuid();

    public int MemberNumber { get; set; } = default;
    
    public string PieceMark { get; set; } = String.Empty;
    
    public int SDS2MemberID { get; set; } = -1;

    /// <summary>
    /// Stays null until assigned, so callers must check before using it.
    /// </summary>
    public List<SDS2MemberDetails>? MemberDetails { get; set; }

    public Guid GARVERENId { get; set; } = default;

    public string MemberType { get; set; } = String.Empty; 

    public STATUS MemberStatus { get; set; }
}

public class SDS2MemberDetails : MemberDetails
{
    public int MemberNumber { get; set; }
    public string Name { get; set; } = String.Empty;
    
    public string PieceMark { get; set; } = String.Empty;
}

public class MemberDetails
{
    public Guid GARVERENId { get; set; }
    public STATUS Status { get; set; }
    public SDS2Type SDS2Type { get; set; }

}

public class CurveMemberPointDetails
{
    public Guid GARVERENId { get; set; }
    public string CurveMemberName { get; set; } = String.Empty;
    public string CrossSectionName { get; set; } = String.Empty;
    public string Type { get; set; }
    public Angle LCSRotation { get; set; }
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<Node> Nodes { get; set; } = new();
}

public record Node(Guid ID, string Name, Point3D Location) { }
