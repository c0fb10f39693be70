/*
 * Three local-axis definition modes for 2D members, numbered 0 to 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMember2DLCSType
    {
        XByVector,
        YByVector,
        TiltOfVectorDefinedByPoint
    }
}
