/*
 * Load types are numbered 0 to 11 consecutively, and Other sits apart at int.MaxValue, so new
 * consecutive values can follow GeneratedSoil without reaching it.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelActionLoadType
    {
        Standard = 0,
        Wind = 1,
        Snow = 2,
        SelfWeight = 3,
        HoarFrost = 4,
        Predefined = 5,
        PlaneLoad = 6,
        WaterPond = 7,
        WaterPressure = 8,
        SoilPressure = 9,
        GeneratedWater = 10,
        GeneratedSoil = 11,
        Other = int.MaxValue
    }
}
