/*
 * Four 2D member behaviours; Isotropic is 0 and therefore the default.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMember2DBehaviour
    {
        Isotropic,
        Orthotropic,
        Membrane,
        PressOnly
    }
}
