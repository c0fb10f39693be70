/*
 * Load group kinds run 0 to 3, then Moving, Tensioning and Fire are 100 to 102.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLoadGroupType
    {
        Permanent,
        Variable,
        Accidental,
        Seismic,
        Moving = 100,
        Tensioning,
        Fire
    }
}
