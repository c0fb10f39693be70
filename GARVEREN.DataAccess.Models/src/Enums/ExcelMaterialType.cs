/*
 * Material families numbered 0 to 5, with Other last at 5.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMaterialType
    {
        Concrete,
        Steel,
        Timber,
        Aluminium,
        Masonry,
        Other
    }
}
