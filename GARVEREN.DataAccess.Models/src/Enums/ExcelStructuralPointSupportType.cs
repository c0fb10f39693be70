/*
 * Point support placement: InNode is 0 and OnBeam is 1, the reverse of ExcelPointForceAction.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelStructuralPointSupportType
    {
        InNode,
        OnBeam
    }
}
