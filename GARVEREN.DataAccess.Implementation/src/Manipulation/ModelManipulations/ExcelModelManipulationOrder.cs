/*
 * Ranks model manipulations; NotSpecified is the enum's default value, zero.
 */
namespace GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations
{
    public enum ExcelModelManipulationOrder
    {
        NotSpecified,
        RemoveUnreferencedObjectsFromModel,
    }
}
