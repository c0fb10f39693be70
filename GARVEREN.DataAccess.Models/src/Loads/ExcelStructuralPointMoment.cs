using GARVEREN.DataAccess.Models.Enums;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for point moments.
    /// </summary>
    public sealed class ExcelStructuralPointMoment
        : ExcelStructuralPointLoadBase<Torque, ExcelMomentDirection>
    { }
}
