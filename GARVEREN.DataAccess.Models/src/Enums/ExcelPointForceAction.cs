/*
 * Point force placement: OnBeam is 0 and InNode is 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelPointForceAction
    {
        OnBeam,
        InNode
    }
}
