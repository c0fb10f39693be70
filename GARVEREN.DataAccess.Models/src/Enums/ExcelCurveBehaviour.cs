/*
 * Curve behaviour: Standard at 0, or the axial, compression-only or tension-only modes.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCurveBehaviour
    {
        Standard = 0,
        AxialForceOnly = 1,
        CompressionOnly = 2,
        TensionOnly = 3
    }
}
