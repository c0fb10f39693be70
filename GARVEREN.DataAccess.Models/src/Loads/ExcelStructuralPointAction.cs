using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for point actions.
    /// </summary>
    public sealed class ExcelStructuralPointAction
        : ExcelStructuralPointLoadBase<Force, ExcelActionDirection>,
            IExcelHasLoadDirectionVector<Force>
    {
        /// <inheritdoc />
        public ExcelLoadDirectionVector<Force> DirectionVector { get; set; } =
            new ExcelLoadDirectionVector<Force>();
    }
}
