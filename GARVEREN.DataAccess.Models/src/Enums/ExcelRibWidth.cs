/*
 * Rib width is given as NumberOfThickness (0, the default) or as Width (1).
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelRibWidth
    {
        NumberOfThickness,
        Width
    }
}
