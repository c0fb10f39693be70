/*
 * Load case kinds run 0 to 3, then Static is pinned at 5. No member has 4, and Temperature through
 * Seismic are 6 to 12.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLoadCaseType
    {
        SelfWeight,
        Others,
        Prestress,
        Dynamic,
        Static = 5,
        Temperature,
        Wind,
        Snow,
        Maintenance,
        Fire,
        Moving,
        Seismic
    }
}
