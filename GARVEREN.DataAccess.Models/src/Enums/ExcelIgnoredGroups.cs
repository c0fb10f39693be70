/*
 * Four groups numbered 0 to 3, running from StructuralLoad to Results.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelIgnoredGroups
    {
        StructuralLoad = 0,
        SupportsAndHinges = 1,
        StructuralElements = 2,
        Results = 3
    }
}
