/*
 * Temperature variation is Constant (0, the default) or Linear (1).
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelTemperatureVariation
    {
        Constant,
        Linear
    }
}
